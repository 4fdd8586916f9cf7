/*
 * Backs the screen for adding an animal. On Initialize it fills three item lists (required,
 * reproduction status and optional) through CohsHelper, then lets the user pick one of four animal
 * types and edit each item in an editor opened by the shared CohsHelper. The CowType setter raises
 * change notifications for the four Boolean flags derived from it, so the view can show which type
 * is chosen. Save checks that every required item has a value, and for the Cow type every
 * reproduction status item too. If all are filled it navigates to AddAnimalDetailsViewModel,
 * passing this instance; otherwise it shows a warning dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Api.Shared.Models;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal
{
    public class AddAnimalViewModel : BaseViewModel
    {
        /// <summary>
        /// Position in ReproductionStatusItems of the item whose value becomes the maximum of a
        /// BDAT item. When a BDAT item is selected the list must hold at least three entries, or
        /// the indexer throws.
        /// </summary>
        private const int BDATEIndex = 2;
        /// <summary>
        /// Position in RequiredItems of the item whose value becomes the minimum of an FDAT item.
        /// It has the same three-entry requirement as BDATEIndex.
        /// </summary>
        private const int FDATEIndex = 2;
        private readonly CohsHelper _cohsHelper;
        private readonly INetworkHelper _networkHelper;
        /// <summary>
        /// Starts as Cow, so CowTypeSelected is true before any selection and Save validates the
        /// reproduction status items by default.
        /// </summary>
        private CowType _cowType = CowType.Cow;

        public AddAnimalViewModel(IMorpheusNavigationService nagivationService,
            IBatchEntryService batchEntryService,
            INetworkHelper networkHelper,
            CohsHelper cohsHelper)
        {
            NavigationService = nagivationService;
            APIClientService = batchEntryService;
            _networkHelper = networkHelper;
            // The collections are created here and never set to null, so the null checks on them
            // in PrepopulateItemsAsync always pass.
            RequiredItems = new MorpheusObservableCollection<AddAnimalItemViewModel>();
            OptionalItems = new MorpheusObservableCollection<AddAnimalItemViewModel>();
            ReproductionStatusItems = new MorpheusObservableCollection<AddAnimalItemViewModel>();

            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SaveChangesCommand = new MvxAsyncCommand(SaveChangesCommandAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
            SelectCowTypeCommand = new MvxCommand(SelectCowTypeCommandExecute);
            SelectHeiferTypeCommand = new MvxCommand(SelectHeiferTypeCommandExecute);
            SelectCalfTypeCommand = new MvxCommand(SelectCalfTypeCommandExecute);
            SelectBullTypeCommand = new MvxCommand(SelectBullTypeCommandExecute);
            SelectItemCommand = new MvxCommand<AddAnimalItemViewModel>(SelectItemCommandAsync);
            _cohsHelper = cohsHelper;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Runs after base initialisation so the lists are filled before the view reads them.
            await PrepopulateItemsAsync();
        }

        public bool CowTypeSelected => CowType == CowType.Cow;

        public bool HeiferTypeSelected => CowType == CowType.Heifer;

        public bool CalfTypeSelected => CowType == CowType.Calf;

        public bool BullTypeSelected => CowType == CowType.Bull;

        public CowType CowType
        {
            get => _cowType;
            set
            {
                _cowType = value;
                // The four flags are computed from CowType and have no setters, so their
                // notifications must be raised here. Without them the type buttons would not
                // refresh.
                RaisePropertyChanged(() => CowType);
                RaisePropertyChanged(() => CowTypeSelected);
                RaisePropertyChanged(() => BullTypeSelected);
                RaisePropertyChanged(() => CalfTypeSelected);
                RaisePropertyChanged(() => HeiferTypeSelected);
            }
        }

        public string CowTypeDescription => CowType.ToDescriptiveString();

        public IMvxAsyncCommand BackCommand { get; }

        public IMvxAsyncCommand SaveChangesCommand { get; }

        public IMvxCommand SelectCowTypeCommand { get; }

        public IMvxCommand SelectHeiferTypeCommand { get; }

        public IMvxCommand SelectCalfTypeCommand { get; }

        public IMvxCommand SelectBullTypeCommand { get; }

        public ICommand GoToHelpDocumentationCommand { get; }

        public IMvxCommand<AddAnimalItemViewModel> SelectItemCommand { get; }

        public MvxObservableCollection<AddAnimalItemViewModel> RequiredItems { get; private set; }

        public MvxObservableCollection<AddAnimalItemViewModel> ReproductionStatusItems { get; private set; }

        public MvxObservableCollection<AddAnimalItemViewModel> OptionalItems { get; private set; }

        /// <summary>
        /// Keeps only optional items that have a DisplayValue. The list is rebuilt on every read
        /// and raises no change notification of its own.
        /// </summary>
        public List<AddAnimalItemViewModel> OptionalItemsFiltered =>
            OptionalItems.Where(x => x.DisplayValue != null).ToList();

        public int OptionalItemsFilteredCount => OptionalItemsFiltered.Count;

        public string AddAnimalTitle => LocalizedResources.AddAnimal_Info_Title;

        public async Task BackCommandExecuteAsync()
        {
            // Clears the optional item information through CohsHelper before the view is closed.
            CohsHelper.ClearOptionalItemsInformation();

            await NavigationService.Navigation.Close(this);
        }

        private async Task SaveChangesCommandAsync()
        {
            // If any list is empty, for example because prepopulation returned null and left it
            // unfilled, Save returns silently with no warning.
            if (RequiredItems.Count == 0 || ReproductionStatusItems.Count == 0 || OptionalItems.Count == 0)
                return;

            // Reproduction status values are required only for the Cow type. For Heifer, Calf or
            // Bull this check is skipped.
            if (CowTypeSelected)
                foreach (var item in ReproductionStatusItems)
                    if (item.Value == null)
                    {
                        ShowWarningEmptyFields();
                        return;
                    }

            foreach (var item in RequiredItems)
                if (item.Value == null)
                {
                    ShowWarningEmptyFields();
                    return;
                }

            // This view model is passed as the navigation parameter, so the details screen
            // receives these lists.
            await NavigationService.Navigation.Navigate<AddAnimalDetailsViewModel, AddAnimalViewModel>(this);
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // Returns without opening the browser when CheckConnection reports no connection.
            if (!_networkHelper.CheckConnection(true)) return;

            await Browser.OpenAsync(ConfigurationResolver.GetCurrentConfigurationSettings()
                .UrlGoToHelpDocumentation, BrowserLaunchMode.SystemPreferred);
        }

        private void SelectCowTypeCommandExecute()
        {
            CowType = CowType.Cow;
        }

        private void SelectHeiferTypeCommandExecute()
        {
            CowType = CowType.Heifer;
        }

        private void SelectCalfTypeCommandExecute()
        {
            CowType = CowType.Calf;
        }

        private void SelectBullTypeCommandExecute()
        {
            CowType = CowType.Bull;
        }

        private void SelectItemCommandAsync(AddAnimalItemViewModel addAnimalItem)
        {
            // Before the editor opens, a BDAT item's maximum is set to the value at
            // ReproductionStatusItems[2] when that value is set. The change is written into the
            // item definition's Constraints, so it stays in place for later edits of the same
            // item. If ItemDefinition is null, the ?. comparison is false, and ShowEditor still
            // receives the null definition.
            if (addAnimalItem.ItemDefinition?.ItemNumber == (int)StandardItemNumber.BDAT && ReproductionStatusItems[BDATEIndex].Value != null)
                addAnimalItem.ItemDefinition.Constraints.MaximumValue = ReproductionStatusItems[BDATEIndex].Value;

            // In the same way, an FDAT item's minimum is taken from RequiredItems[2] when that
            // value is set.
            if (addAnimalItem.ItemDefinition?.ItemNumber == (int)StandardItemNumber.FDAT && RequiredItems[FDATEIndex].Value != null)
                addAnimalItem.ItemDefinition.Constraints.MinimumValue = RequiredItems[FDATEIndex].Value;

            _cohsHelper.ShowEditor(addAnimalItem.ItemDefinition, addAnimalItem);
        }

        /// <summary>
        /// Declared async void, so callers return at once while the dialog is still open; Save has
        /// already returned by the time the user dismisses it.
        /// </summary>
        private async void ShowWarningEmptyFields()
        {
            var dialogParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Add_Animal_More_Info_Require_Title,
                Description = LocalizedResources.Add_Animal_More_Info_Required_Description,
                SecondaryActionText = LocalizedResources.Misc_Ok,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
            };

            var result = await NavigationService.Navigation
                .Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction
                >(dialogParams);
            _ = result == MorpheusDialogViewModel.UserAction.SecondaryAction;
        }

        private async Task PrepopulateItemsAsync()
        {
            // Only the required items depend on the current dairy summary id and go through
            // RunSafe; the other two lists are built synchronously.
            var requiredItems = await RunSafe(() => CohsHelper.PrepopulateRequiredItemsInformation(NavigationService.CurrentDairySummary.Id));
            var reproductionStatusItems = CohsHelper.PrepopulateReproductionStatusItemsInformation();
            var optionalItems = CohsHelper.PrepopulateOptionalItemsInformation();

            // ReplaceWith swaps the contents of the bound collection. A null result leaves the
            // existing, initially empty, collection unchanged.
            if (RequiredItems != null && requiredItems != null)
                RequiredItems.ReplaceWith(requiredItems);

            if (ReproductionStatusItems != null && reproductionStatusItems != null)
                ReproductionStatusItems.ReplaceWith(reproductionStatusItems);

            if (OptionalItems != null && optionalItems != null)
                OptionalItems.ReplaceWith(optionalItems);
        }
    }
}
