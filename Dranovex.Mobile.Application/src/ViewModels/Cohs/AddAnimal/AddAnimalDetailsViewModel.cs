/*
 * Collects the values entered across the add-animal screens into a new cow record and sends it to
 * the herd service for the current dairy. Prepare hands in the parent AddAnimalViewModel.
 * CreateDairyCow turns that parent's required, optional and reproduction status items into a
 * DairyCowCreate by item number. After the create call, AddAnimalCommandAsync closes this screen
 * and then the parent. It then stores the new animal's display text on the navigation service for
 * later screens.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Cohs;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Xamarin.Essentials;
using ReproductionCode = Dranovex.Models.Herd.ReproductionCode;

namespace Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal
{
    public class AddAnimalDetailsViewModel : BaseViewModel<AddAnimalViewModel>
    {
        private readonly INetworkHelper _networkHelper;
        private readonly IHerdService _herdService;

        /// <summary>
        /// The herd service is kept both as the field used for the create call and as the base
        /// APIClientService.
        /// </summary>
        public AddAnimalDetailsViewModel(IMorpheusNavigationService nagivationService, IHerdService herdService, INetworkHelper networkHelper)
        {
            NavigationService = nagivationService;
            _networkHelper = networkHelper;
            APIClientService = _herdService = herdService;

            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            AddAnimalCommand = new MvxAsyncCommand(AddAnimalCommandAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
        }

        /// <summary>
        /// Must run before either command executes, because both the create call and the mapping
        /// read the parent view model stored here.
        /// </summary>
        public override void Prepare(AddAnimalViewModel parameter)
        {
            AddAnimalViewModel = parameter;
        }

        public string AddAnimalDetailsTitle => LocalizedResources.Add_Animal_Details_Title;
        public AddAnimalViewModel AddAnimalViewModel { get; set; }
        public IMvxAsyncCommand BackCommand { get; }
        public IMvxAsyncCommand AddAnimalCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }

        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        private async Task AddAnimalCommandAsync()
        {
            // The result is a success flag, and the navigation below happens whether or not the
            // create succeeded.
            var result = await RunSafe(()=> _herdService.CreateCowAsync(NavigationService.CurrentDairySummary.Id, CreateDairyCow()));
            await NavigationService.Navigation.Close(this);
            // The 150 ms pauses separate three steps: closing this screen, closing the parent
            // through its back command, and publishing the result.
            await Task.Delay(150);
            await AddAnimalViewModel.BackCommandExecuteAsync();
            await Task.Delay(150);
            // On success the first required item's display text becomes AddedAnimal, and on
            // failure it is set to null; the optional items are reset only on success.
            NavigationService.AddedAnimal = result ? AddAnimalViewModel.RequiredItems[0].DisplayValue : null;
            if (result) CohsHelper.ClearOptionalItemsInformation();
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // With no connection the command ends quietly without opening the browser.
            if (!_networkHelper.CheckConnection()) return;

            await Browser.OpenAsync(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation);
        }

        /// <summary>
        /// Items with a null definition, or with a number not listed in the switch, are skipped.
        /// Each matched item's Value must be non-null text that parses as the field's type,
        /// otherwise the parse throws. If two items share a number, the later one wins.
        /// </summary>
        private DairyCowCreate CreateDairyCow()
        {
            var dairyCow = new DairyCowCreate();

            var items = new MorpheusObservableCollection<AddAnimalItemViewModel>();
            items.AddRange(AddAnimalViewModel.RequiredItems);
            items.AddRange(AddAnimalViewModel.OptionalItemsFiltered);
            // Reproduction status items count only when the cow type is chosen.
            if (AddAnimalViewModel.CowTypeSelected)
                items.AddRange(AddAnimalViewModel.ReproductionStatusItems);

            foreach (var item in items)
            {
                switch (item.ItemDefinition?.ItemNumber)
                {
                    case 1:
                        dairyCow.CowNumber = int.Parse(item.Value.ToString());
                        break;
                    case 2:
                        dairyCow.PenNumber = ushort.Parse(item.Value.ToString());
                        break;
                    case 11:
                        dairyCow.BirthDate = DateTimeOffset.Parse(item.Value.ToString());
                        break;
                    case 6:
                        dairyCow.Breed = item.Value.ToString();
                        break;
                    // Item 15 holds the enum's numeric value as text, so "3" becomes
                    // (ReproductionCode)3; the animal-type check below can still replace it.
                    case 15:
                        dairyCow.ReproductionCode = (ReproductionCode)int.Parse(item.Value.ToString());
                        break;
                    case 13:
                        dairyCow.Lactation = byte.Parse(item.Value.ToString());
                        break;
                    case 29:
                        dairyCow.FreshDate = DateTimeOffset.Parse(item.Value.ToString());
                        break;
                    case 5:
                        dairyCow.IsoId = item.Value.ToString();
                        break;
                    case 4:
                        dairyCow.ElectronicId = item.Value.ToString();
                        break;
                    case 2012:
                        dairyCow.CowName = item.Value.ToString();
                        break;
                    case 2021:
                        dairyCow.SourceFarmNumber = ushort.Parse(item.Value.ToString());
                        break;
                    case 7:
                        dairyCow.DamNumber = int.Parse(item.Value.ToString());
                        break;
                    case 8:
                        dairyCow.DamIsoId = item.Value.ToString();
                        break;
                    case 9:
                        dairyCow.DamBreed = item.Value.ToString();
                        break;
                    case 2033:
                        dairyCow.DamName = item.Value.ToString();
                        break;
                    // The sire entry supplies both the selected Sire object and its name text.
                    case 10:
                        dairyCow.Sire = item.SireSelected;
                        dairyCow.SireName = item.Value.ToString();
                        break;
                }
            }

            // The animal type overrides any code mapped from item 15: calves and heifers become
            // Unsuitable and bulls become BullTeaser. Cows keep the mapped value.
            if (AddAnimalViewModel.CalfTypeSelected || AddAnimalViewModel.HeiferTypeSelected)
                dairyCow.ReproductionCode = ReproductionCode.Unsuitable;
            else if (AddAnimalViewModel.BullTypeSelected)
                dairyCow.ReproductionCode = ReproductionCode.BullTeaser;

            // The Id is the cow number read back as an unsigned value, so cow number 1234 gives Id
            // 1234; a negative cow number makes ulong.Parse throw.
            dairyCow.Id = ulong.Parse(dairyCow.CowNumber.ToString());
            dairyCow.DairyId = NavigationService.CurrentDairySummary.Id;
            dairyCow.IsMale = AddAnimalViewModel.BullTypeSelected;

            return dairyCow;
        }
    }
}
