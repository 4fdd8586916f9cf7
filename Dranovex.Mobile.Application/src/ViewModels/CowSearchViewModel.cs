/*
 * Lets the user search the current dairy's herd by text and pick an animal, then sends the pick on
 * according to the screen that opened it. Prepare records the caller in flags and sets the hint.
 * ViewAppearing applies an identity filter and shows the saved search history in SearchResults.
 * Text typed into SearchBy starts a debounced OnSearch on a background task, which replaces
 * SearchResults with matches; clearing the text shows the history again. Selecting a cow fetches
 * its full record, stores it in history and sets NavigationService.CurrentCow. It then takes
 * exactly one of these paths: the assign-tag flow, add-animal, event-entry rule checks, event item
 * entry, or opening the cow card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using NodaTime.Text;
using Dranovex.Api.Client;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Cohs;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Data.Extensions;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;
using ListExtensions = Dranovex.Mobile.Data.Extensions.ListExtensions;
using TaskExtensions = Dranovex.Mobile.Application.Helpers.TaskExtensions;
using IEventRuleParams = Dranovex.Mobile.Domain.EventRules.IEventRuleParams;
using Dranovex.Models.Herd;
using IdentificationType = Dranovex.Mobile.Data.Entities.IdentificationType;

namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// Prepare takes an object, so any caller can open this screen. Only the four type checks in
    /// Prepare change behaviour; any other caller leaves every flag false and ends on the cow card
    /// path.
    /// </summary>
    public class CowSearchViewModel : BaseViewModel<object>
    {
        /// <summary>
        /// Written into _eventRuleParams.NewCowNumber just before the event-entry rule validation
        /// in SelectCowCommandExecuteAsync.
        /// </summary>
        const int DefaultCowNumber = 0;
        readonly IHerdService _herdService;
        readonly IUserService _userService;
        /// <summary>
        /// The arguments are the search text, whether that text is blank, and whether a query
        /// should run at all; OnSearchCriteriaChanged always passes true for the last one.
        /// </summary>
        readonly Action<string, bool, bool> _debouncedSearch;
        readonly IBatchEntryService _batchEntryService;
        private readonly IEventRuleParams _eventRuleParams;
        private readonly IEventRulesHelper _eventRulesHelper;
        private User _user;
        /// <summary>
        /// Holds recent picks, shown while the search text is empty. SaveHistory limits it to 5
        /// entries, and InitializeSearchHistory rebuilds it from the stored user.
        /// </summary>
        private IList<CowIndexViewModel> _searchHistory = new List<CowIndexViewModel>();
        /// <summary>
        /// Set only when the caller is an EventEntryViewModel; its .Value is read only on the
        /// ComesFromEventEntry path.
        /// </summary>
        private StandardEventCode? _eventCode;
        private AddAnimalViewModel _addAnimal;

        public CowSearchViewModel(IMorpheusNavigationService navigationService, IHerdService herdService,
            IUserService userService, IBatchEntryService batchEntryService, IEventRuleParams eventRuleParams, IEventRulesHelper eventRulesHelper) : base()
        {
            _herdService = herdService;
            _userService = userService;
            _batchEntryService = batchEntryService;
            _eventRuleParams = eventRuleParams;
            _eventRulesHelper = eventRulesHelper;
            NavigationService = navigationService;
            SearchResults = new MorpheusObservableCollection<CowIndexViewModel>();
            SelectCowCommand = new MvxAsyncCommand<CowIndexViewModel>(SelectCowCommandExecuteAsync);
            SelectAnimalFilterCommand = new MvxCommand<CowIdentityFilter>(SelectIdentifyFilterCommandExecuteAsync);
            AddCowAnyWayCommand = new MvxAsyncCommand(AddCowAnyWayCommandExecuteAsync);
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            GetIdentifyFilters();
            // OnSearch is only ever called through this wrapper, which uses an interval of 50, so
            // it never runs directly on the UI thread from the setter.
            _debouncedSearch = TaskExtensions.Debounce<string, bool, bool>(OnSearch, 50);
        }

        /// <summary>
        /// Applies the chosen filter, then reruns the current text search under it. If there is no
        /// text, it reloads the history instead, so the list always reflects the new filter.
        /// </summary>
        private void SelectIdentifyFilterCommandExecuteAsync(CowIdentityFilter filter)
        {
            SelectSpecificFilter(filter);
            if (_searchBy != null && !string.IsNullOrEmpty(_searchBy))
                OnSearchCriteriaChanged(_searchBy);
            else
                InitializeSearchHistory();
        }

        public MvxObservableCollection<CowIndexViewModel> SearchResults { get; }
        public ICommand SelectAnimalFilterCommand { get; }
        public ICommand SelectCowCommand { get; }
        public ICommand AddCowAnyWayCommand { get; }
        public ICommand BackCommand { get; }
        public bool ResultsFound
        {
            get => _resultsFound;
            set
            {
                _resultsFound = value;
                RaisePropertyChanged(nameof(ResultsFound));
            }
        }

        string _searchBy = string.Empty;
        public string SearchBy
        {
            get => _searchBy;
            set
            {
                // Stops a binding that sets the same text again from starting another search.
                if (_searchBy == value)
                    return;
                _searchBy = value;
                // Empty text is not treated as a failed search. ResultsFound is forced true and
                // the history takes the place of the results.
                if (string.IsNullOrEmpty(_searchBy))
                {
                    SearchResults.Clear();
                    ResultsFound = true;
                    this.InitializeSearchHistory();
                    RaisePropertyChanged(nameof(SearchTitle));
                    return;
                }

                RaisePropertyChanged(nameof(SearchBy));
                RaisePropertyChanged(nameof(SearchTitle));
                OnSearchCriteriaChanged(value);
            }
        }

        public bool ComesFromCowCard { get; private set; }

        public bool IsEventItemSelection { get; private set; }

        public bool ComesFromEventEntry { get; private set; }

        public bool ComesFromAddAnimals { get; private set; }

        public string HintValue { get; private set; }

        public EventChoiceSelection EventItem { get; private set; }

        bool _resultsFound = true;

        public bool BnameEnabled => NavigationService.CurrentDairy.BnameEnabled;

        /// <summary>
        /// The checks are independent ifs. HintValue starts as the general herd hint and is
        /// overwritten by the event-entry or event-choice branch. For example, an
        /// EventChoiceSelection with ItemNumber EMBRYO_DONOR gets the donor hint and sets
        /// IsEventItemSelection, so both history loading and saving use the donor list.
        /// </summary>
        public override void Prepare(object viewModel)
        {
            HintValue = LocalizedResources.Herd_Search_Hint;

            if (viewModel is AddAnimalItemViewModel)
            {
                ComesFromAddAnimals = true;
            }

            if (viewModel is CowCardViewModel)
                ComesFromCowCard = true;

            if (viewModel is EventEntryViewModel)
            {
                _eventCode = (viewModel as EventEntryViewModel).EventDefinition.EventCode;
                ComesFromEventEntry = true;
                HintValue = LocalizedResources.Event_Entry_Female_Search_Hint;
            }

            if (viewModel is EventChoiceSelection)
            {
                EventItem = (EventChoiceSelection)viewModel;
                IsEventItemSelection = true;
                HintValue = GetHintValueFromStandardItemNumber(EventItem.ItemNumber);

            }
        }

        /// <summary>
        /// Only EMBRYO_DONOR has its own hint; every other item number falls back to the general
        /// herd hint.
        /// </summary>
        private string GetHintValueFromStandardItemNumber(StandardItemNumber itemNumber)
        {
            switch (itemNumber)
            {
                case StandardItemNumber.EMBRYO_DONOR:
                    return LocalizedResources.Event_Entry_Donor_Search_Hint;
                default:
                    return LocalizedResources.Herd_Search_Hint;

            }
        }

        /// <summary>
        /// The title switches between results and history based only on whether SearchBy has any
        /// characters.
        /// </summary>
        public string SearchTitle => SearchBy.Length > 0 ? LocalizedResources.Herd_Search_Results : LocalizedResources.Herd_Search_History;

        /// <summary>
        /// Keys both the cow fetch and the per-dairy history lists stored on the user.
        /// </summary>
        ulong DairyId => NavigationService.CurrentDairy.Model.Id;

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            GetIdentifyFilters();
            // The user's saved identity filter wins. Otherwise the first filter in the list is
            // used, if GetIdentifyFilters produced one.
            var identityFilter = NavigationService.CurrentUser.CurrentIdentityFilter ?? IdentityFilters.FirstOrDefault();
            if (identityFilter != null) SelectIdentifyFilterCommandExecuteAsync(identityFilter);
            // This runs even when no filter was found, so history is loaded on every appearance.
            // When a filter was applied with empty text, the history has already been loaded once
            // by that call.
            InitializeSearchHistory();
        }

        /// <summary>
        /// Runs the debounced search on a thread-pool task. isEmpty is true for whitespace-only
        /// text, and faults go to UnwrapExceptionOnMainThread with AsyncDispatcher.
        /// </summary>
        private void OnSearchCriteriaChanged(string searchBy) => Task.Run(() => _debouncedSearch(searchBy, string.IsNullOrWhiteSpace(searchBy), true)).UnwrapExceptionOnMainThread(AsyncDispatcher);

        private async Task SelectCowCommandExecuteAsync(CowIndexViewModel selectedCow)
        {
            if (selectedCow is CowIndexViewModel selectedIndexCow)
            {
                var cow = await _herdService.FetchCowAsync(DairyId, selectedIndexCow.Index.DairyCowId);
                // If the fetch returns no cow, the screen stays open and nothing is stored in
                // history.
                if (cow == null)
                    return;
                // TagNumber is the default identification for every pick; only the assign-tag flow
                // below changes it to RFID.
                NavigationService.IdentificationType = IdentificationType.TagNumber;
                // History is stored before the branching, so every pick that resolves to a cow is
                // recorded, whichever path follows.
                SaveHistory(selectedCow);
                cow.SourceFarmName = selectedCow.SourceFarmName;
                NavigationService.CurrentCow = new CowViewModel(cow, _herdService);

                // The flag is cleared straight away, so the tag flow runs only once. If there are
                // no selectable items, it returns without closing or navigating.
                if (NavigationService.RunFlowForAssignTag)
                {
                    NavigationService.IdentificationType = IdentificationType.RFID;
                    NavigationService.RunFlowForAssignTag = false;
                    if (cow != null && NavigationService.DairySelectableItemsToShow?.Count > 0)
                    {
                        var cowItems = await RunSafe(async () => await _batchEntryService.GetCowItemAsync(NavigationService.CurrentDairySummary.Id, cow.Id,
                                NavigationService.DairySelectableItemsToShow.ToArray()));
                        // This screen is closed first, then the event options screen is opened
                        // with the cow's items for the CattleRegistry entry.
                        await NavigationService.Navigation.Close(this);
                        await NavigationService.Navigation.Navigate<EventOptionsViewModel, EventChoiceSelection>(new EventChoiceSelection()
                        {
                            //CattleRegistry is in Event Module. Rule is AssignAnEvent dependent. So currently sending to event module
                            //later if we want same rule can be applied in Herd module, will have to update events.cattleregistry message handling. 
                            Type = ItemEntryType.Event,
                            ItemNumber = StandardItemNumber.CattleRegistry,
                            ValueType = ItemValueType.Date,
                            Title = LocalizedResources.RfId_AssignTitle,
                            CowItems = cowItems
                        });
                    }
                    return;
                }
                // Copies the picked cow into the prepopulated optional items: ID gets the identity
                // display value and the cow number; REG gets IsoId; CBRD gets Breed; BNAME gets
                // Name. Then it closes without opening the cow card.
                if (ComesFromAddAnimals)
                {
                    //Do the back here
                    var cowViewModel = new CowViewModel(cow, _herdService);
                    var itemsofcow = CohsHelper.PrepopulateOptionalItemsInformation();
                    var anitalTagItem = itemsofcow.FirstOrDefault(x => x.ItemDefinition.ItemNumber == (uint)StandardItemNumber.ID);
                    var ImporterIDItem = itemsofcow.FirstOrDefault(x => x.ItemDefinition.ItemNumber == (uint)StandardItemNumber.REG);
                    var stateBreedRegistryIDItem = itemsofcow.FirstOrDefault(x => x.ItemDefinition.ItemNumber == (uint)StandardItemNumber.CBRD);
                    var PreferredRegIDItem = itemsofcow.FirstOrDefault(x => x.ItemDefinition.ItemNumber == (uint)StandardItemNumber.BNAME);

                    anitalTagItem.DisplayValue = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id));
                    anitalTagItem.Value = cowViewModel.Cow.CowNumber.ToString();
                    ImporterIDItem.DisplayValue = cowViewModel.Cow.IsoId;
                    ImporterIDItem.Value = cowViewModel.Cow.IsoId;
                    stateBreedRegistryIDItem.DisplayValue = cowViewModel.Cow.Breed;
                    stateBreedRegistryIDItem.Value = cowViewModel.Cow.Breed;
                    PreferredRegIDItem.DisplayValue = cowViewModel.Cow.Name;
                    PreferredRegIDItem.Value = cowViewModel.Cow.Name;

                    await NavigationService.Navigation.Close(this);
                    cowViewModel = null;

                    itemsofcow = null;
                    anitalTagItem = null;
                    ImporterIDItem = null;
                    stateBreedRegistryIDItem = null;
                    PreferredRegIDItem = null;
                    return;
                }

                if (ComesFromEventEntry)
                {
                    // NewCowNumber is reset before each validation so the rule check for the
                    // picked cow does not use a value left from earlier.
                    _eventRuleParams.NewCowNumber = DefaultCowNumber;
                    EventChangeResult ruleResult = EventRuleCheckContext.Validate(_eventCode.Value, cow, _eventRuleParams);
                    ruleResult.AnimalId = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id));
                    // If the rules pass, the cow becomes FemaleSelected and the screen closes. If
                    // not, the warning dialog decides, and ShowEventEntryWarning closes the screen
                    // itself when the user proceeds.
                    if (ruleResult.ReadyToProcess)
                    {
                        NavigationService.FemaleSelected = new CowViewModel(cow, _herdService);
                        await NavigationService.Navigation.Close(this);
                    }
                    else
                    {
                        bool canProceed = await ShowEventEntryWarning(ruleResult);
                        if (canProceed)
                        {
                            NavigationService.FemaleSelected = new CowViewModel(cow, _herdService);
                        }
                    }

                    ruleResult = null;
                    return;
                }

                // In event item mode, the picked cow's display number becomes the item value.
                if (EventItem != null)
                    AddEventItemSelection(NavigationService.CurrentCow.DisplayCowNumber);

                await NavigationService.Navigation.Close(this);

                NavigationService.DataSourceCowcard = DataSourceType.Search;
                // The cow card opens only for callers that are not the cow card, not event entry
                // and not event item selection. Add-animal and tag-flow picks have already
                // returned.
                if (!ComesFromCowCard && !ComesFromEventEntry && EventItem == null)
                    await NavigationService.Navigation.Navigate<CowCardViewModel>();
            }
        }


        /// <summary>
        /// Stores the raw search text as the item value even though nothing matched. It requires
        /// EventItem to be set, since AddEventItemSelection reads it.
        /// </summary>
        async Task AddCowAnyWayCommandExecuteAsync()
        {
            AddEventItemSelection(SearchBy);
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Adds the change to the in-memory CurrentEvent and stores it through the batch entry
        /// service. The cell title at EventItem.Index comes from NavigationService.CurrentCow, not
        /// from value, so on the add-anyway path it shows whichever cow was current before.
        /// </summary>
        private void AddEventItemSelection(string value)
        {
            ItemChangeData itemChange = GetItemChange(EventItem.Type, EventItem.ItemNumber, EventItem.ValueType, value);
            NavigationService.CurrentEvent.Items.Add(itemChange);
            NavigationService.CurrentEvent.Cells[EventItem.Index].Title = GetIdentifyValue(_herdService.GetCowFromIndex(NavigationService.CurrentCow.Cow.Id));

            _batchEntryService.AddEventItemChange(NavigationService.CurrentEvent.DairyCowId, NavigationService.CurrentEvent.EventCode, NavigationService.CurrentDairySummary.Id, NavigationService.CurrentUser.User.Id, itemChange);
        }

        private ItemChangeData GetItemChange(ItemEntryType entryType, StandardItemNumber itemNumber, ItemValueType valueType, string value)
        {
            ItemChangeData itemChange = new ItemChangeData();
            itemChange.ItemNumber = (int)itemNumber;
            itemChange.EntryType = entryType;
            itemChange.ValueType = valueType;
            itemChange.Value = value;
            return itemChange;
        }

        /// <summary>
        /// Returns true only when the dialog result is PrimaryAction. It waits 100 ms after the
        /// dialog returns and only then closes this screen, and only on proceed.
        /// </summary>
        private async Task<bool> ShowEventEntryWarning(EventChangeResult ruleResult)
        {

            EventSanityCheckDialogParameters dialogParameters = new EventSanityCheckDialogParameters(ruleResult, NavigationService, _eventRulesHelper);
            bool canProceed = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters)
                == MorpheusDialogViewModel.UserAction.PrimaryAction;
            await Task.Delay(100);
            if (canProceed)
                await NavigationService.Navigation.Close(this);

            return canProceed;
        }

        /// <summary>
        /// Clears the assign-tag flag so the next pick from this screen does not run the tag flow.
        /// </summary>
        async Task BackCommandExecuteAsync()
        {
            NavigationService.RunFlowForAssignTag = false;
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Commas become dots before querying, so "12,5" is searched as "12.5". ResultsFound is
        /// false when the query returns no cows.
        /// </summary>
        void OnSearch(string findBy, bool isEmpty, bool validSearchValue)
        {
            findBy = findBy?.Replace(",", ".");
            // GetCows is called with 1 and 10 plus the pattern for the selected filter. When
            // validSearchValue is false, an empty list is used instead.
            var cows = validSearchValue ? _herdService.GetCows(1, 10, findBy, GetPatternToSearch()) : new List<CowIndex>();
            ResultsFound = cows.Count != 0;

            SearchResults.ReplaceWith(
                cows.Select(c => new CowIndexViewModel(c, _herdService.DotIdFactor, NavigationService.CurrentDairy.BnameEnabled, GetSourceFarmName(c.SourceFarmId), _herdService.ReverseDotId)
                { DisplayIdenfityNumber = GetIdentifyValue(c), SearchBy = SearchBy, SelectedIdentifier = GetCurrentIdentifierSelected.Name }));
        }

        /// <summary>
        /// The list keeps at most 5 entries. The pick goes to the donor history in event item mode
        /// and to the cow history otherwise, then the user is saved. Any exception is swallowed,
        /// including the one thrown when _user has not yet been loaded by InitializeSearchHistory,
        /// so selection carries on.
        /// </summary>
        private void SaveHistory(CowIndexViewModel cow)
        {
            try
            {
                if (cow == null)
                    return;

                _searchHistory = _searchHistory.AddOrReplaceWithLimit(cow, 5);

                if (IsEventItemSelection)
                    _user.AddDonorToSearchHistory(DairyId, cow.Index.DairyCowId);
                else
                    _user.AddCowToSearchHistory(DairyId, cow.Index.DairyCowId);

                _userService.SaveUser(_user);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reloads the user from the user service each time, so history saved elsewhere is picked
        /// up. It chooses the donor or cow list by IsEventItemSelection and keeps the stored order.
        /// Ids that GetCowFromIndex no longer finds are skipped, and a null identity value is shown
        /// as an empty string.
        /// </summary>
        void InitializeSearchHistory()
        {
            _searchHistory.Clear();
            _user = _userService.GetUser(NavigationService.CurrentUser.User.Id);
            var history = IsEventItemSelection ? _user.GetDonorHistory(DairyId) : _user.GetCowHistory(DairyId);
            foreach (var dairyCowId in history)
            {
                var c = _herdService.GetCowFromIndex(dairyCowId);
                if (c != null)
                {
                    _searchHistory.Add(new CowIndexViewModel(c, _herdService.DotIdFactor, NavigationService.CurrentDairy.BnameEnabled, GetSourceFarmName(c.SourceFarmId), _herdService.ReverseDotId)
                    { SelectedIdentifier = GetCurrentIdentifierSelected.Name, DisplayIdenfityNumber = GetIdentifyValue(c) ?? string.Empty });
                }
            }
            SearchResults.ReplaceWith(_searchHistory);
        }
    }
}
