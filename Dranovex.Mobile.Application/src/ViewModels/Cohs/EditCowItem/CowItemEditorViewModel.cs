/*
 * Lists the current cow's card items for editing, lets the user filter them by name, and sends the
 * edited ones to the herd service. Start launches two background tasks: a send of queued cow
 * items, and a load that pairs each stored item definition with the cow's value as
 * EditCowItemViewModel rows. The loaded list is the full source, and ItemDefinitions is the
 * displayed subset that the name filter replaces. Selecting a row publishes it as CurrentItemEntry
 * for the editor. Done and Cancel use each row's IsEdited flag to decide what to send and whether
 * to confirm a discard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels.Cohs.EditCowItem
{
    public class CowItemEditorViewModel : BaseViewModel
    {
        private readonly IDairyService _dairyService;
        private readonly IHerdService _herdService;
        private readonly CohsHelper _cohsHelper;
        /// <summary>
        /// Built once in the constructor around OnSearch with a delay of 50, so rapid filter
        /// changes collapse into fewer searches.
        /// </summary>
        private readonly Action<string> _debouncedSearch;
        private string _itemNameFilter;
        /// <summary>
        /// Holds the full list of rows from the last load; filtering never changes it, and Done and
        /// Cancel read edit flags from it rather than from the displayed subset.
        /// </summary>
        private IList<EditCowItemViewModel> _originalItems = new List<EditCowItemViewModel>();
        private string _currentCowNumber;
        private bool _isNotResultState;

        public CowItemEditorViewModel(IMorpheusNavigationService morpheusNavigationService, IHerdService herdService,
            IDairyService dairyService, CohsHelper cohsHelper)
        {
            NavigationService = morpheusNavigationService;
            _dairyService = dairyService;
            APIClientService = _dairyService;
            _herdService = herdService;
            _cohsHelper = cohsHelper;

            ItemDefinitions = new MorpheusObservableCollection<EditCowItemViewModel>();
            ItemValues = new List<CowItem>();
            SelectItemCommand = new MvxCommand<EditCowItemViewModel>(SelectItemCommandExecute);
            DoneCommand = new MvxAsyncCommand(DoneCommandExecute);
            CancelCommand = new MvxAsyncCommand(CancelCommandExecute);
            _debouncedSearch = Helpers.TaskExtensions.Debounce<string>(OnSearch, 50);
        }

        public string ItemNameFilter
        {
            get { return _itemNameFilter; }
            set
            {
                // An unchanged or blank filter restores the full list and hides the no-results
                // state; only new, non-blank text is stored and searched.
                if (_itemNameFilter == value || string.IsNullOrWhiteSpace(value))
                {
                    ItemDefinitions.ReplaceWith(_originalItems);
                    IsNotResultState = false;
                }
                else
                {
                    _itemNameFilter = value;
                    Task.Run(() => _debouncedSearch(value)).UnwrapExceptionOnMainThread(AsyncDispatcher);
                }
            }
        }

        public string CurrentCowNumber
        {
            get => _currentCowNumber;
            set
            {
                _currentCowNumber = value;
                RaisePropertyChanged(nameof(CurrentCowNumber));
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // Clears the row handed to the item editor so it does not outlive this screen.
            NavigationService.CurrentItemEntry = null;
        }

        /// <summary>
        /// Matching is a case-insensitive substring test on the item name, so "pen" matches "Pen
        /// Number", and rows with no definition or name never match. When nothing matches, the
        /// displayed list is left as it was and only the no-results flag is raised.
        /// </summary>
        private void OnSearch(string filterBy)
        {
            var itemsFiltered = _originalItems.Where(x => x.ItemDefinition?.ItemName?.ToLower().Contains(filterBy.ToLower()) ?? false).ToList();
            if (itemsFiltered.Count == 0)
            {
                IsNotResultState = true;
                return;
            }

            IsNotResultState = false;
            ItemDefinitions.ReplaceWith(itemsFiltered);
        }

        private async Task CancelCommandExecute()
        {
            // Closing without a prompt is allowed only when no item in the full list is edited;
            // otherwise the user must confirm the discard.
            var canClose = !_originalItems.Any(x => x.IsEdited);
            if (!canClose)
                canClose = await AskForConfirmation();

            if (canClose)
            {
                await NavigationService.Navigation.Close(this);
            }
        }

        private async Task DoneCommandExecute()
        {
            // Only edited rows are sent; with none, the screen closes without a service call or a
            // notification.
            var updatedItems = _originalItems.Where(i => i.IsEdited).ToList();
            if (updatedItems.Count == 0)
            {
                await NavigationService.Navigation.Close(this);
                return;
            }

            // Each edited row's RawValue is flagged as an edition before it is sent, and the
            // success flag is kept for the screen shown after closing.
            NavigationService.EditItemsSuccess = await RunSafe(() => 
                _herdService.SetCowItemsAsync(
                    NavigationService.CurrentDairySummary.Id,
                    NavigationService.CurrentCow.Cow.Id,
                    updatedItems.Select(x =>
                    {
                        x.RawValue.IsEdition = true;
                        return x.RawValue;
                    }).ToList()));


            // The notification is requested whatever the outcome, and EditItemsSuccess tells it
            // which result to show.
            NavigationService.ShowEditItemNotification = true;
            await NavigationService.Navigation.Close(this);
        }
        public MvxObservableCollection<EditCowItemViewModel> ItemDefinitions { get; set; }
        public List<CowItem> ItemValues { get; set; }
        public MvxCommand<EditCowItemViewModel> SelectItemCommand { get; }
        public MvxAsyncCommand DoneCommand { get; }
        public MvxAsyncCommand CancelCommand { get; }

        public bool IsNotResultState
        {
            get { return _isNotResultState; }
            set
            {
                _isNotResultState = value;
                RaisePropertyChanged(nameof(IsNotResultState));
            }
        }

        public override void Start()
        {
            base.Start();
            // Neither task is awaited, so Start returns before the queue is sent or the items
            // load, and the two tasks may finish in either order.
            Task.Run(async () => await RunSafe(() => _herdService.SendCowItemQueueAsync(NavigationService.CurrentDairySummary.Id)));
            Task.Run(async () => await LoadCowItems());

            // The title reads the cow's display number through null-tolerant access; a missing cow
            // leaves the number empty in the formatted text.
            CurrentCowNumber = string.Format(LocalizedResources.Label_Edit_Item_For.ToUpper(), NavigationService?.CurrentCow?.DisplayCowNumber);
        }

        private async Task LoadCowItems()
        {
            // The stored card item ids drive both requests, so the definitions and the values
            // cover the same items.
            var ids = _dairyService.GetStoredCowCardItems();

            //Get the item definition by ids
            var itemsDefinitions = await RunSafe(() => _dairyService.GetItemEntryDefinitionAsync(NavigationService.CurrentDairySummary.Id, ids));

            //Get the item value by ids
            var itemValues = await RunSafe(() => _herdService.GetSpecificItemsAsync(NavigationService.CurrentDairySummary.Id, NavigationService.CurrentCow.Cow.Id, ids));

            // With no definitions, nothing new is shown and the previous lists stay as they were.
            if (itemsDefinitions == null || itemsDefinitions.Count == 0)
                return;

            // Only definitions with a value of the same item number become rows, each paired with
            // the first such value and sorted by item name. The same list instance is shared with
            // the navigation service.
            NavigationService.CurrentItemEntryDefinitions = _originalItems = itemsDefinitions
                .Where(x => itemValues.Any(i => i.ItemNumber == x.ItemNumber))
                .Select(x => new EditCowItemViewModel(
                    NavigationService,
                    itemValues.FirstOrDefault(i => i.ItemNumber == x.ItemNumber),
                    (int)x.EntryType, x))
                .OrderBy(it => it?.ItemDefinition?.ItemName)
                .ToList();
            // A copy is displayed, so later filtering replaces the displayed collection without
            // touching the full list.
            ItemDefinitions.ReplaceWith(_originalItems.ToList());
            IsNotResultState = false;
        }

        private void SelectItemCommandExecute(EditCowItemViewModel itemToEdit)
        {
            // The row is published on the navigation service first, because the editor call itself
            // receives only the definition.
            NavigationService.CurrentItemEntry = itemToEdit;
            _cohsHelper.ShowEditor(itemToEdit.ItemDefinition);
        }

        private async Task<bool> AskForConfirmation()
        {
            var dialogParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Account_SignOutQuestion,
                Description = string.Format(LocalizedResources.Warning_Change_Will_Not_Be_Saved,
                    NavigationService.CurrentCow?.DisplayCowNumber),
                PrimaryActionText = LocalizedResources.Misc_No,
                SecondaryActionText = LocalizedResources.Misc_Yes,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
            };

            var confirm = await NavigationService.Navigation
                .Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(
                    dialogParams);

            await Task.Delay(150);

            // Returns true only when the user picks the secondary action, the Yes button, which is
            // also the preferred action.
            return confirm == MorpheusDialogViewModel.UserAction.SecondaryAction;
        }
    }
}
