/*
 * Lets the user pick a sire for one of four targets: an add-animal field, a calf field, the
 * current form item entry, or a sire cell of the current event, tried in that order by
 * UpdateCurrentEventInformation. Prepare receives the target, and Initialize loads the optional
 * sire choices and the saved search history. Typing into CowNumberFilter drives a debounced
 * OnSearch, which swaps SearchResults between the history and the matching sires. Picking a result
 * saves it to the user's history, writes the chosen value into the target, records an item change
 * when an event or item entry is involved, and closes the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Data.Extensions;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    /// <summary>
    /// Paged view model that the paging host identifies through PagedViewId.
    /// </summary>
    public class SireSearchViewModel : BaseViewModel<object>, PageViewModel.IExtendedMvxPagedViewModel
    {
        #region fields

        private readonly IHerdService _herdService;
        private readonly IBatchEntryService _batchEntryService;
        private readonly IWorklistService _worklistService;
        private readonly INotificationHelper _notificationHelper;
        private readonly INetworkHelper _networkHelper;
        private readonly Action<string> _debouncedSearch;
        private readonly IUserService _userService;
        private readonly ulong _dairyId;
        private User _user;
        /// <summary>
        /// Recent sires shown in SearchResults whenever the filter is empty. It is filled from the
        /// stored user history at initialization and updated by SaveHistory.
        /// </summary>
        private IList<SireSearchItemViewModel> _searchHistory;
        /// <summary>
        /// Starts empty so that SearchTitle, RefreshSireChoices and OnSearch treat a freshly opened
        /// page as having no filter.
        /// </summary>
        private string _cowNumberFilter = string.Empty;
        private string _buttonFooterText;
        private bool _isVisibleFooterArea;
        private bool _resultsFound = true;
        private bool _enableSireChoice;
        private string _cowNumberNotFound;
        /// <summary>
        /// Definitions of the six sire items, kept so that GetSireChoiceResources can map a raw
        /// item number to its standard number. It is filled only when Initialize runs without an
        /// AddAnimalItem.
        /// </summary>
        private List<CowItemDefinition> ItemDefinitions { get; set; }
        #endregion

        /// <summary>
        /// NavigationService.CurrentDairy must already be set, because its model id is read here.
        /// </summary>
        public SireSearchViewModel(IMorpheusNavigationService nagivationService, IHerdService herdService, IBatchEntryService batchEntryService, IWorklistService worklistService, INotificationHelper notificationHelper, INetworkHelper networkHelper, IUserService userService)
        {
            NavigationService = nagivationService;
            APIClientService = _herdService = herdService;
            _batchEntryService = batchEntryService;
            _worklistService = worklistService;
            _dairyId = NavigationService.CurrentDairy.Model.Id;
            _notificationHelper = notificationHelper;
            _networkHelper = networkHelper;
            _userService = userService;

            NavigationService.RetainScannerStatus = false;

            _searchHistory = new List<SireSearchItemViewModel>();
            SearchResults = new MorpheusObservableCollection<SireSearchItemViewModel>();
            SiresChoices = new MvxObservableCollection<OptionItemViewModel>();
            // Every filter change is routed through this wrapper around OnSearch, created with a
            // value of 50.
            _debouncedSearch = Helpers.TaskExtensions.Debounce<string>(OnSearch, 50);
            AddSireAnywayCommand = new MvxAsyncCommand(AddSireAnywayCommandExecuteAsync);
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SelectAnimalCommand = new MvxAsyncCommand<SireSearchItemViewModel>(SelectAnimalCommandExecuteAsync);
            SelectSireChoiceCommand = new MvxAsyncCommand<OptionItemViewModel>(SelectSireChoiceAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
        }

        public IMvxAsyncCommand BackCommand { get; }

        /// <summary>
        /// The parameter decides the target. An AddAnimalItemViewModel or a CalfItemViewModel is
        /// stored as such. Anything else must be a boxed int giving the event cell index, since the
        /// unboxing cast throws otherwise.
        /// </summary>
        public override void Prepare(object parameter)
        {
            AddAnimalItem = parameter as AddAnimalItemViewModel;

            if (AddAnimalItem != null) 
                return;

            CalfItem = parameter as CalfItemViewModel;

            if(CalfItem != null)
                return;

            SireCellIndex = (int)parameter;
        }     

        public override async Task Initialize()
        {
            // For an add-animal target the base initialization and the sire choices are skipped,
            // but the search history is still loaded.
            if (AddAnimalItem == null)
            {
                await base.Initialize();
                ItemDefinitions = _herdService.GetCowItemsDefinitionAsync().Where(x => x.StandardItemNumber == (int)StandardItemNumber.SIR1
                                                                                    || x.StandardItemNumber == (int)StandardItemNumber.LSIR
                                                                                    || x.StandardItemNumber == (int)StandardItemNumber.SIRC
                                                                                    || x.StandardItemNumber == (int)StandardItemNumber.SIR2
                                                                                    || x.StandardItemNumber == (int)StandardItemNumber.SIR3
                                                                                    || x.StandardItemNumber == (int)StandardItemNumber.SIR4).ToList();
                // The choices are loaded before RefreshSireChoices decides whether to show them.
                await RunSafe(() => GetMySiresAsync());
                RefreshSireChoices();
            }
            InitializeSearchHistory();
        }

        public string CowNumberFilter
        {
            get => _cowNumberFilter;
            set
            {
                // An unchanged value returns early, so no notifications are raised and no search
                // is started.
                if (_cowNumberFilter == value)
                    return;

                _cowNumberFilter = value;

                RaisePropertyChanged(nameof(CowNumberFilter));
                RaisePropertyChanged(nameof(SearchTitle));

                // Typed text hides the sire choices. Clearing the text shows them again if the
                // event or item entry allows it.
                RefreshSireChoices();

                // The search runs off the calling thread through the debounced wrapper, and any
                // exception is surfaced through AsyncDispatcher.
                Task.Run(() => _debouncedSearch(value)).UnwrapExceptionOnMainThread(AsyncDispatcher);
            }
        }

        private void RefreshSireChoices()
        {
            // Choices are enabled only when the filter is empty and either the current event is a
            // BRED event or an item entry is open. For example, a BRED event with filter "" gives
            // true, while the same event with filter "12" gives false.
            EnableSireChoices = string.IsNullOrEmpty(_cowNumberFilter) && (NavigationService?.CurrentEvent?.EventCode == (int)StandardEventCode.BRED || NavigationService.CurrentItemEntry != null);
        }

        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Resolves each sire id stored in the user's history for the current dairy. Ids that no
        /// longer resolve to a sire are skipped, and the result becomes the initial list.
        /// </summary>
        void InitializeSearchHistory()
        {
            _user = _userService.GetUser(NavigationService.CurrentUser.User.Id);
            var historySireId = _user.GetSireHistory(NavigationService.CurrentDairySummary.Id);
            foreach (var sireId in historySireId)
            {
                var sireSearch = _batchEntryService.GetSiresById(NavigationService.CurrentDairySummary.Id, sireId);
                if (sireSearch != null)
                    _searchHistory.Add(new SireSearchItemViewModel { SireIndex = sireSearch });
            }
            SearchResults.ReplaceWith(_searchHistory);
        }

        public MvxObservableCollection<SireSearchItemViewModel> SearchResults { get; }

        public int SireCellIndex { get; set; }

        /// <summary>
        /// Title precedence: the calf item label, then the add-animal label, then the default title
        /// of the event cell at SireCellIndex, and finally the open item entry's item name.
        /// </summary>
        public string Title => CalfItem == null ? (AddAnimalItem == null ? (NavigationService.CurrentEvent?.Cells[SireCellIndex]?.GetDefaultTitle() ?? NavigationService.CurrentItemEntry?.ItemDefinition?.ItemName) : AddAnimalItem.Label) : CalfItem.Label;

        public string PagedViewId => "SireSearchViewModel";

        public bool BnameEnabled => NavigationService.CurrentDairy.BnameEnabled;

        /// <summary>
        /// Any typed text gives the search-results title. With an empty filter, a BRED event or an
        /// open item entry shows the item-options title, and any other context shows the history
        /// title.
        /// </summary>
        public string SearchTitle => (NavigationService.CurrentEvent?.EventCode == (int)StandardEventCode.BRED || NavigationService.CurrentItemEntry != null)  ? (CowNumberFilter.Length > 0 ? LocalizedResources.Herd_Search_Results : LocalizedResources.Event_Entry_Item_Options) : (CowNumberFilter.Length > 0 ? LocalizedResources.Herd_Search_Results : LocalizedResources.Herd_Search_History);

        /// <summary>
        /// An empty filter restores the history and hides the footer. Otherwise the matching sires
        /// replace the results.
        /// </summary>
        private void OnSearch(string filterBy)
        {
            if(string.IsNullOrEmpty(filterBy))
            {
                SearchResults.Clear();
                ResultsFound = true;
                IsVisibleFooterArea = false;
                SearchResults.ReplaceWith(_searchHistory);
            }
            else
            {   
               var sires = _batchEntryService.GetSires(NavigationService.CurrentDairySummary.Id, filterBy);
               ButtonFooterText = string.IsNullOrEmpty(filterBy) ? string.Empty : string.Format(LocalizedResources.Add_Label, filterBy).ToUpper();
               ResultsFound = sires.Count != 0;
               // The "add" footer appears only when there are results and none of them matches the
               // typed text exactly, ignoring case. For example, typing "abc" with results "ABC"
               // and "ABCD" hides it, with only "ABCD" it is shown, and with no results it stays
               // hidden.
               IsVisibleFooterArea = !sires.Any(x => x.SireDefault.ToLower() == filterBy.ToLower()) && ResultsFound;
               SearchResults.ReplaceWith(sires.Select(s => new SireSearchItemViewModel { SireIndex = s }));
            }     
        }

        /// <summary>
        /// Updates the in-memory history with a limit of 5 and persists the sire on the user
        /// record. Any exception is swallowed, so selecting a sire still proceeds when saving
        /// fails.
        /// </summary>
        void SaveHistory(SireSearchItemViewModel sire)
        {
            try 
            {
                _searchHistory = _searchHistory.AddOrReplaceWithLimit(sire, 5);
                _user.AddSireToSearchHistory(sire.SireIndex.DairyId, sire.SireIndex.Id);
                _userService.SaveUser(_user);
            }
            catch { }
        }

        public IMvxCommand<SireSearchItemViewModel> SelectAnimalCommand { get; }

        public IMvxCommand<OptionItemViewModel> SelectSireChoiceCommand { get; }

        public System.Windows.Input.ICommand GoToHelpDocumentationCommand { get; }

        public IMvxCommand AddSireAnywayCommand { get; }

        public MvxCommand SearchCowCommand { get; }

        public string ButtonFooterText 
        {
            get => _buttonFooterText;
            set => SetProperty(ref _buttonFooterText, value);
        }

        public bool IsVisibleFooterArea 
        { 
            get => _isVisibleFooterArea;
            set => SetProperty(ref _isVisibleFooterArea, value); 
        }

        public bool EnableSireChoices
        {
            get
            {
                return _enableSireChoice;
            }
            set
            {
                _enableSireChoice = value;
                RaisePropertyChanged(nameof(EnableSireChoices));
            }
        }

        public int ActiveList { get; set; }

        public bool ResultsFound 
        { 
            get => _resultsFound;
            set 
            { 
                _resultsFound = value;
                RaisePropertyChanged(nameof(ResultsFound));
            }
        }

        public string CowNumberNotFound
        {
            get => _cowNumberNotFound;
            set
            {
                _cowNumberNotFound = value;
                RaisePropertyChanged(nameof(CowNumberNotFound));
            }
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public object EnableCustomSire { get => true; }

        public MvxObservableCollection<OptionItemViewModel> SiresChoices { get; }
        public CalfItemViewModel CalfItem { get; private set; }
        public AddAnimalItemViewModel AddAnimalItem { get; private set; }

        /// <summary>
        /// Applies a preset sire choice. With an open item entry, the choice goes into that entry.
        /// Otherwise it goes into the event cell at SireCellIndex.
        /// </summary>
        public async Task SelectSireChoiceAsync(OptionItemViewModel sire)
        {
            //in case sire is called from form item entry
            if (NavigationService.CurrentItemEntry != null)
            {
                NavigationService.CurrentItemEntry.CowItem.DisplayValue = sire.ValueDisplay;
                NavigationService.CurrentItemEntry.IsEdited = true;
                // The change takes its entry type, item number and value type from the entry's own
                // definition, and the cow and dairy ids are stamped on afterwards.
                var itemChange = GetItemChange(NavigationService.CurrentItemEntry?.ItemDefinition?.EntryType ?? 0, (StandardItemNumber)NavigationService.CurrentItemEntry?.ItemDefinition?.ItemNumber,
                                       NavigationService.CurrentItemEntry?.ItemDefinition?.ValueType ?? 0, sire.ValueDisplay);
                itemChange.CowId = NavigationService.CurrentCow?.Cow?.Id ?? 0;
                itemChange.DairyId = NavigationService.CurrentDairySummary?.Id ?? 0;
                itemChange.DisplayValue = sire.ValueDisplay;
                NavigationService.CurrentItemEntry.RawValue = itemChange;

                await NavigationService.Navigation.Close(this);
                return;
            }
            var currentSireCell = NavigationService.CurrentEvent.Cells[SireCellIndex];

            currentSireCell.Title = sire.ValueDisplay;

            // The event cell path always records the choice as a text item with item number 25.
            var itemSireChange = GetItemChange(ItemEntryType.Text, (StandardItemNumber)25, ItemValueType.String, currentSireCell.Title);

            // Any existing item with the same number is removed before the new one is added, so
            // the event keeps one item per number.
            var itemToUpdate = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == itemSireChange.ItemNumber);

            if (itemToUpdate != null)
                NavigationService.CurrentEvent.Items.Remove(itemToUpdate);

            NavigationService.CurrentEvent.Items.Add(itemSireChange);

            _batchEntryService.AddEventItemChange(NavigationService.CurrentEvent.DairyCowId, NavigationService.CurrentEvent.EventCode, NavigationService.CurrentDairySummary.Id, NavigationService.CurrentUser.User.Id, itemSireChange);

            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// A null argument is ignored. Otherwise history is saved before the target is updated.
        /// </summary>
        async Task SelectAnimalCommandExecuteAsync(SireSearchItemViewModel sire)
        {
            if (sire == null)
                return;

            SaveHistory(sire);
            await UpdateCurrentEventInformation(sire);
        }

        async Task AddSireAnywayCommandExecuteAsync()
        {
            // Null tells UpdateCurrentEventInformation to use the typed CowNumberFilter text
            // instead of a search result.
            await UpdateCurrentEventInformation(null);
        }

        async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // Without a connection the command returns without opening anything.
            if (!_networkHelper. CheckConnection())
                return;

            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation));
        }

        /// <summary>
        /// UpdateCurrentEventInformation
        /// </summary>
        /// <returns>The update current event information.</returns>
        /// <param name="sire">Pass null if you wanna create a new sire from what has been typed in the Input</param>
        async Task UpdateCurrentEventInformation(SireSearchItemViewModel sire)
        {
            // The value is the typed text when no sire is passed, otherwise the selected sire's
            // SireDefault.
            var value = sire == null ? CowNumberFilter : sire.SireIndex?.SireDefault;

            if (AddAnimalItem != null) 
            {
                AddAnimalItem.Value = AddAnimalItem.DisplayValue = sire == null ?  CowNumberFilter : sire.SireIndex?.SireDefault;
                // The add-animal target also receives the full sire index, or null when the typed
                // text is used.
                AddAnimalItem.SireSelected = sire?.SireIndex;
                AddAnimalItem.Value = AddAnimalItem.DisplayValue = value;
                await NavigationService.Navigation.Close(this);
                return; 
            }

            // Item entry path: writes the value into the entry, stores a built item change as its
            // RawValue, marks the entry edited, then pauses 150 ms before closing.
            if (NavigationService.CurrentItemEntry != null)
            {
                NavigationService.CurrentItemEntry.CowItem.DisplayValue = value;
                var itemChange = GetItemChange(NavigationService.CurrentItemEntry?.ItemDefinition?.EntryType ?? 0, (StandardItemNumber)NavigationService.CurrentItemEntry?.ItemDefinition?.ItemNumber,
                                       NavigationService.CurrentItemEntry?.ItemDefinition?.ValueType ?? 0, value);
                itemChange.CowId = NavigationService.CurrentCow?.Cow?.Id ?? 0;
                itemChange.DairyId = NavigationService.CurrentDairySummary?.Id ?? 0;
                itemChange.DisplayValue = value;
                NavigationService.CurrentItemEntry.RawValue = itemChange;
                NavigationService.CurrentItemEntry.IsEdited = true;

                await Task.Delay(150);
                await NavigationService.Navigation.Close(this);
                return;
            }

            if(CalfItem != null) 
            {
                CalfItem.Value = CalfItem.DisplayValue = value;
                await NavigationService.Navigation.Close(this);
                return;
            }

            NavigationService.CurrentEvent.Cells[SireCellIndex].Title = value;

            // The item number is that of the first event item definition for LSIR or SIRC. The
            // current event must define one of them, because First throws otherwise.
            var itemNumber = NavigationService.CurrentEvent.ItemsDefinitions.First(x => x.ItemNumber == (int)StandardItemNumber.LSIR || x.ItemNumber == (int)StandardItemNumber.SIRC).ItemNumber;

            var itemSireChange = GetItemChange(ItemEntryType.Text, (StandardItemNumber)itemNumber, ItemValueType.String, NavigationService.CurrentEvent.Cells[SireCellIndex].Title);

            // The matching existing item is replaced rather than duplicated, and the change is
            // also sent to the batch entry service for the current cow, event, dairy and user.
            var itemToUpdate = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == itemSireChange.ItemNumber);

            if (itemToUpdate != null)
                NavigationService.CurrentEvent.Items.Remove(itemToUpdate);

            NavigationService.CurrentEvent.Items.Add(itemSireChange);

            _batchEntryService.AddEventItemChange(NavigationService.CurrentEvent.DairyCowId, NavigationService.CurrentEvent.EventCode, NavigationService.CurrentDairySummary.Id, NavigationService.CurrentUser.User.Id, itemSireChange);

            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Returns an empty string for id 0 or for an id with no matching source farm in the
        /// current dairy.
        /// </summary>
        string GetSourceFarmName(ulong sourceFarmId)
        {
            if(sourceFarmId == 0)
                return string.Empty;

            return NavigationService.CurrentDairy.SourceFarms.FirstOrDefault(sf => sf.Id == sourceFarmId)?.SourceFarmName ?? string.Empty;
        }

        /// <summary>
        /// Builds only the item fields. Callers fill in the cow id, dairy id and display value
        /// where they need them.
        /// </summary>
        ItemChangeData GetItemChange(ItemEntryType itemType, StandardItemNumber itemNumber, ItemValueType valueType, string value)
        {
            return new ItemChangeData
            {
                ItemNumber = Convert.ToInt32(itemNumber),
                EntryType = itemType,
                ValueType = valueType,
                Value = value
            };
        }

        /// <summary>
        /// Fetches the stored items of the current event's cow, falling back to the current cow and
        /// then to 0, and turns the sire items into options.
        /// </summary>
        private async Task GetMySiresAsync()
        {
            var items = await _batchEntryService.GetCowItemsAsync(NavigationService.CurrentDairySummary.Id, NavigationService?.CurrentEvent?.DairyCowId ?? (NavigationService.CurrentCow?.Cow?.Id ?? 0));

            var siresChoices = new List<OptionItemViewModel>();

            try 
            {
                // The last-sire item is listed first, if it has a value. Unlike the other choices,
                // its Value keeps the stored JSON text rather than a sire name.
                var lastSireUsed = items.FirstOrDefault(x => x.ItemNumber == (int)StandardItemNumber.LSIR);
                if (lastSireUsed != null && lastSireUsed.Value != null)
                {
                    var lastSire = JsonConvert.DeserializeObject<Sire>(lastSireUsed.Value);
                    siresChoices.Add(new OptionItemViewModel { ValueDisplay = lastSireUsed.DisplayValue, Value = lastSireUsed.Value, SecondValue = GetSireChoiceResources(lastSireUsed.ItemNumber), ShowSecondValue = true });
                }

                // The remaining items follow in ascending item number. Each non-null value is
                // deserialized as a Sire and shown by its SireDefault, and values that deserialize
                // to null are skipped.
                var choices = items?.OrderBy(x => x.ItemNumber).ToList();
                foreach (var choice in choices)
                {
                    if (choice.Value != null && choice.ItemNumber != (int)StandardItemNumber.LSIR)
                    {
                        var sire = JsonConvert.DeserializeObject<Sire>(choice.Value);
                        if (sire != null)
                            siresChoices.Add(new OptionItemViewModel { ValueDisplay = sire.SireDefault, Value = sire.SireDefault, SecondValue = GetSireChoiceResources(choice.ItemNumber), ShowSecondValue = true });
                    }
                }
            }
            catch (Exception ex)
            {
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }

            SiresChoices.ReplaceWith(siresChoices);
        }

        private string GetSireChoiceResources(int itemNumber)
        {
            try
            {
                // A null ItemDefinitions or an item number without a definition yields a null
                // standard number, which falls through to the empty string.
                var standardItem = ItemDefinitions?.FirstOrDefault(x => x.ItemNumber == itemNumber)?.StandardItemNumber;

                switch (standardItem)
                {
                    // Each of these five standard numbers maps to its own option label, and any
                    // other number gets no label.
                    case 25:
                        return LocalizedResources.Sire_Last_Bred_Sire;
                    case 22:
                        return LocalizedResources.Sire_First_Options;
                    case 23:
                        return LocalizedResources.Sire_Second_Options;
                    case 2016:
                        return LocalizedResources.Sire_Third_Options;
                    case 2017:
                        return LocalizedResources.Sire_Fourth_Options;
                }
                return string.Empty;
            }
            catch 
            {
                return string.Empty;
            }
           
        }
    }

}
