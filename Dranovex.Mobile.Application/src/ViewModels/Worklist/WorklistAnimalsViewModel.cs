/*
 * Drives a worklist screen for one pen's animals, splitting them into to-do, done and queued
 * collections by status and exposing commands for selection, marking, search, undo and event
 * entry. The constructor stores the services, subscribes to network status changes, and subscribes
 * to Bluetooth device status only when the user has write access. It then creates the bound
 * collections and commands. RefreshPenLists rebuilds the three animal collections from
 * WorklistPen.Animals, labelling each animal with the identifier picked by the current filter.
 * List view options live on the navigation service, so they are shared through it rather than held
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Application.Themes.Interface;
using MvvmCross;
using MvvmCross.Commands;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    /// <summary>
    /// Worklist animals view model.
    /// </summary>
    public partial class WorklistAnimalsViewModel : BaseViewModel<WorklistPenViewModel>
    {
        #region Constants

        private const int DefaultCowNumber = 0;
        private const int EventIndexByDefault = 1;

        #endregion

        #region Private Fields

        private readonly ISoundHelper _soundHelper;
        private readonly INetworkHelper _networkHelper;
        private readonly IHerdService _herdService;
        private readonly IWorklistService _worklistService;
        /// <summary>
        /// Resolved from the MvvmCross IoC container when the field is initialised, before the
        /// constructor body runs, rather than passed in like the other services.
        /// </summary>
        private readonly ITheme _theme = Mvx.IoCProvider.Resolve<ITheme>();
        private readonly IBluetoothHelper _bluetoothHelper;
        private readonly INotificationHelper _notificationHelper;
        /// <summary>
        /// Created in the constructor by passing OnSearch and 333 to the Debounce helper, so
        /// searches go through that wrapper instead of calling OnSearch directly.
        /// </summary>
        private readonly Action<string, bool, bool> _debouncedSearch;
        private readonly IBatchEntryService _batchEntryService;
        private readonly IDairyService _dairyService;
        private readonly IEventRuleParams _eventRuleParams;
        private readonly IEventRulesHelper _eventRulesHelper;
        /// <summary>
        /// The done animals.
        /// </summary>
        private LinkedList<WorklistAnimalViewModel> _doneAnimals;

        /// <summary>
        /// The queued animals.
        /// </summary>
        private LinkedList<WorklistAnimalViewModel> _queueAnimals;

        /// <summary>
        /// The tohandle animals.
        /// </summary>
        private List<WorklistAnimalViewModel> _toDoAnimals;

        /// <summary>
        /// Items here have their SearchBy cleared when search mode is turned off by
        /// DisableSearchCowCommandExecuteAsync.
        /// </summary>
        private IList<WorklistAnimalViewModel> _searchSource = new List<WorklistAnimalViewModel>();
        private bool _alreadyAppeared = false;
        private ulong _dairyId;
        private IList<WorklistAnimalViewModel> _searchHistory = new List<WorklistAnimalViewModel>();
        private IList<WorklistPenViewModel> _pensWorklist = new List<WorklistPenViewModel>();

        /// <summary>
        /// The currentTodoListViewOption.
        /// </summary>
        private ListViewOptions _currentTodoListViewOption;

        /// <summary>
        /// The ListViewOption for Hospital.
        /// </summary>
        private ListViewOptions _currentHospitalListViewOption;

        /// <summary>
        /// The ListViewOption for Events.
        /// </summary>
        private ListViewOptions _currentEventListViewOption;

        /// <summary>
        /// The selectedCowNumber.
        /// </summary>
        private int _selectedCowNumber;

        /// <summary>
        /// The currentVetListViewOption.
        /// </summary>
        private ListViewOptions _currentVetlListViewOption;

        /// <summary>
        /// The titleheader.
        /// </summary>
        private string _titleheader;

        /// <summary>
        /// The valueheader.
        /// </summary>
        private string _valueheader;
        private WorklistAnimalViewModel _selectedAnimal;
        private bool _resultsNotFound;
        private bool _showAddAnimalButton;
        /// <summary>
        /// The searchingon.
        /// </summary>
        private string _searchingOn;

        /// <summary>
        /// The PenCorrectionCow
        /// </summary>
        private PenCorrectionCow _penCorrectionCow;
        private string _currentPenNumber;
        private bool _searchMode;
        private string _cowNumberNotFound;
        private bool _switchChecked;
        private WorklistAnimalViewModel _scannedAnimal;
        private WorklistAnimalViewModel _animalToAdd;
        private List<CowItemDefinition> _itemDefinitions;
        private IList<EventEntryDefinition> _eventsDefinitions;
        private CowItemDefinition _standardItemEid;
        private bool _disableActions;
        private bool _modalDisplayed = false;
        /// <summary>
        /// While true, RefreshPenLists rebuilds the queue from the pen's Queued statuses. When
        /// false, it keeps the existing _queueAnimals objects and only refreshes how they display.
        /// </summary>
        private bool _refreshQueuedItems = true;
        TaskSynchronizationScope _lock = new TaskSynchronizationScope();
        public bool PenDialogDisplayed { get; set; } = false;

        /// <summary>
        /// Holds the current search text. When an identity filter is chosen, a non-empty value
        /// re-runs the search; an empty one shows the search history instead.
        /// </summary>
        string _searchBy = string.Empty;
        bool _cameFromEvetSection = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Steps run in order: NavigationService is assigned before _dairyId reads
        /// CurrentDairy.Model.Id, and the collections exist before the commands that use them are
        /// created. Bluetooth handling and the undo actions are only wired when HasWriteAccess is
        /// true.
        /// </summary>
        public WorklistAnimalsViewModel(IMorpheusNavigationService nagivationService, IHerdService herdService, ISoundHelper soundHelper,
            INetworkHelper networkHelper, IWorklistService worklistService, IUserAction<WorklistAnimalViewModel> undoDoneAction,
            IBluetoothHelper bluetoothHelper, INotificationHelper notificationHelper, IBatchEntryService batchEntryService, IDairyService dairyService,
            IUserAction<EventItemChangeViewModel> removeEventChangeAction, IEventRuleParams eventRuleParams, IEventRulesHelper eventRulesHelper)
        {
            NavigationService = nagivationService;
            _soundHelper = soundHelper;
            _networkHelper = networkHelper;
            // The API client and _herdService refer to the same injected herd service instance.
            APIClientService = _herdService = herdService;
            _worklistService = worklistService;
            // Requires the navigation service to already hold a current dairy, because Model.Id is
            // read without a null check.
            _dairyId = NavigationService.CurrentDairy.Model.Id;
            _bluetoothHelper = bluetoothHelper;
            _batchEntryService = batchEntryService;
            _dairyService = dairyService;
            _eventRuleParams = eventRuleParams;
            _eventRulesHelper = eventRulesHelper;
            if (HasWriteAccess)
            {
                // The handler is removed before it is added, so this instance's handler cannot end
                // up attached twice to the helper.
                _bluetoothHelper.DeviceStatusChanged -= OnDeviceStatusChanged;
                _bluetoothHelper.DeviceStatusChanged += OnDeviceStatusChanged;
            }
            _notificationHelper = notificationHelper;
            // Same remove-then-add pattern as for Bluetooth, but applied whatever the user's
            // access level.
            _networkHelper.NetworkStatusChanged -= NetworkHelperOnStatusChanged;
            _networkHelper.NetworkStatusChanged += NetworkHelperOnStatusChanged;
            NavigationService.RetainScannerStatus = false;
            ToDoAnimals = new MorpheusObservableCollection<WorklistAnimalViewModel>();
            DoneAnimals = new MorpheusObservableCollection<WorklistAnimalViewModel>();
            QueuedAnimals = new MorpheusObservableCollection<WorklistAnimalViewModel>();
            SearchSource = new MorpheusObservableCollection<WorklistAnimalViewModel>();
            EventsOptions = new MorpheusObservableCollection<EventEntryItemViewModel>();
            AddedEvents = new MorpheusObservableCollection<EventItemChangeViewModel>();
            // Wraps OnSearch, which takes a string and two bools, so repeated triggers go through
            // the Debounce helper with the 333 argument.
            _debouncedSearch = Dranovex.Mobile.Application.Helpers.TaskExtensions.Debounce<string,bool,bool>(OnSearch, 333);
            SearchResults = new MorpheusObservableCollection<WorklistAnimalViewModel>();
            SelectAnimalFilterCommand = new MvxCommand<CowIdentityFilter>(SelectIdentifyFilterCommandExecuteAsync);
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SelectAnimalCommand = new MvxAsyncCommand<WorklistAnimalViewModel>(SelectAnimalCommandExecute);
            TouchSelectedCow = new MvxAsyncCommand(ShowCowCardCommandExecuteAsync);
            MarkAnimalDoneCommand = new MvxAsyncCommand(MarkAnimalCommandExecuteAsync);
            MarkAnimalQueuedCommand = new MvxAsyncCommand(MarkAnimalQueuedCommandExecuteAsync);
            SearchCowCommand = new MvxCommand(SearchCowCommandExecute);
            DisableSearchCowCommand = new MvxAsyncCommand(DisableSearchCowCommandExecuteAsync);
            ToggleRfidCommand = new MvxAsyncCommand(ToggleRfidCommandExecuteAsync);
            UndoCommand = new MvxAsyncCommand(UndoCommandExecuteAsync);
            AddAnimalCommand = new MvxCommand(AddAnimalCommandExecute);
            AddEventCommand = new MvxAsyncCommand<EventEntryItemViewModel>(AddEventCommandExecuteAsync);
            SelectEventCommand = new MvxAsyncCommand<EventItemChangeViewModel>(SelectedEventCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
            GoToGridViewCommand = new MvxAsyncCommand(GoToGridViewCommandExecuteAsync);
            GoToListViewCommand = new MvxAsyncCommand(GoToListViewCommandExecuteAsync);
            SearchBy = string.Empty;
            SelectedAnimal = null;
            if (HasWriteAccess)
            {
                UndoDoneAction = undoDoneAction;
                // Once an undo-done action runs, it invokes UndoDoneCommandExecuteAsync with the
                // affected animal. This hookup exists only when the user has write access.
                UndoDoneAction.PostExecuteArgs = new MvxAsyncCommand<WorklistAnimalViewModel>(UndoDoneCommandExecuteAsync);
                RemoveEventChangeAction = removeEventChangeAction;
                // Likewise, undoing an event change calls RemoveEventChangeCommandExecuteAsync so
                // the event list shown for the animal is brought back in line.
                RemoveEventChangeAction.PostExecuteArgs = new MvxAsyncCommand<EventItemChangeViewModel>(RemoveEventChangeCommandExecuteAsync);
            }

            // Runs last, after every collection and command has been created.
            GetIdentifyFilters();
        }

        public ICommand SelectAnimalFilterCommand { get; }

        #endregion

        #region Public Properties

        public ulong? DairyCowId { get; set; }

        public bool BnameEnabled => NavigationService.CurrentDairy.BnameEnabled;

        /// <summary>
        /// A null CurrentList makes the comparison false, so queuing is offered only on Hospital
        /// lists and only with write access.
        /// </summary>
        public bool QueuedEnable => NavigationService.CurrentList?.ListType == WorklistType.Hospital && HasWriteAccess;

        /// <summary>
        /// Derived from QueuedAnimals, which is why RefreshPenLists raises a change for it after
        /// replacing the queue.
        /// </summary>
        public bool HasQueueChanges => QueuedAnimals.Any();

        public bool ShowEventButton => NavigationService.CurrentList?.ListType == WorklistType.Event && HasWriteAccess;

        public bool ShowListToGridIcon
        {
            // The grid/list toggle icon appears for RFID, Tasks, Hospital and Event lists. It is
            // hidden for other types and when no list is current.
            get => NavigationService.CurrentList?.ListType == WorklistType.RFID
                   || NavigationService.CurrentList?.ListType == WorklistType.Tasks
                   || NavigationService.CurrentList?.ListType == WorklistType.Hospital
                   || NavigationService.CurrentList?.ListType == WorklistType.Event;
        }

        public bool ShowGridButton { get; set; }

        public bool ShowListButton { get; set; }

        public ICommand GoToGridViewCommand { get; }

        public ICommand GoToListViewCommand { get; }

        /// <summary>
        /// Gets or sets the currentTodoListViewOption.
        /// </summary>
        public ListViewOptions CurrentTodoListViewOption
        {
            // The getter reads the navigation service rather than the backing field, so a value
            // set here is seen by any view model using the same navigation service.
            get => NavigationService.CurrentTodoListViewOption;
            set
            {
                _currentTodoListViewOption = value;
                NavigationService.CurrentTodoListViewOption = _currentTodoListViewOption;
                RaisePropertyChanged(nameof(CurrentTodoListViewOption));
            }
        }

        /// <summary>
        /// Gets or sets the currentHospitalListViewOption.
        /// </summary>
        public ListViewOptions CurrentHospitalListViewOption
        {
            // Same arrangement as the to-do option: the value is stored on and read from the
            // navigation service.
            get => NavigationService.CurrentHospitalListViewOption;
            set
            {
                _currentHospitalListViewOption = value;
                NavigationService.CurrentHospitalListViewOption = _currentHospitalListViewOption;
                RaisePropertyChanged(nameof(CurrentHospitalListViewOption));
            }
        }

        /// <summary>
        /// Gets or sets the currentVetListViewOption.
        /// </summary>
        public ListViewOptions CurrentVetlListViewOption
        {
            // Same arrangement: the navigation service holds the value, and the field only mirrors
            // the last assignment.
            get => NavigationService.CurrentVetlListViewOption;
            set
            {
                _currentVetlListViewOption = value;
                NavigationService.CurrentVetlListViewOption = _currentVetlListViewOption;
                RaisePropertyChanged(nameof(CurrentVetlListViewOption));
            }
        }

        /// <summary>
        /// Gets or sets the currentEventListViewOption.
        /// </summary>
        public ListViewOptions CurrentEventListViewOption
        {
            // Same arrangement, storing the event list view option on the navigation service.
            get => NavigationService.CurrentEventListViewOption;
            set
            {
                _currentEventListViewOption = value;
                NavigationService.CurrentEventListViewOption = _currentEventListViewOption;
                RaisePropertyChanged(nameof(CurrentEventListViewOption));
            }
        }

        /// <summary>
        /// The setter raises no property change, so bindings are not told of new values.
        /// UnSelectItem writes -1 straight to the field.
        /// </summary>
        public int SelectedCowNumber
        {
            get => _selectedCowNumber;
            set
            {
                _selectedCowNumber = value;
            }
        }

        /// <summary>
        /// Requires a Hospital or Tasks list and at least one entry in EventsOptions. SetupEvents
        /// and RefreshPenLists raise it after EventsOptions may have changed.
        /// </summary>
        public bool HasEventOptions => (NavigationService.CurrentList?.ListType == WorklistType.Hospital
                                       || NavigationService.CurrentList?.ListType == WorklistType.Tasks)
                                       && EventsOptions.Any();

        /// <summary>
        /// For Hospital, Tasks and Event lists, exactly one of HasAddedEvents and
        /// ShowNoEventsAddedLabel is true. For any other list type, or no current list, both are
        /// false.
        /// </summary>
        public bool HasAddedEvents => (NavigationService.CurrentList?.ListType == WorklistType.Hospital
                                       || NavigationService.CurrentList?.ListType == WorklistType.Tasks
                                       || NavigationService.CurrentList?.ListType == WorklistType.Event)
                                       && AddedEvents.Any();

        public bool ShowNoEventsAddedLabel => (NavigationService.CurrentList?.ListType == WorklistType.Hospital
                                       || NavigationService.CurrentList?.ListType == WorklistType.Tasks
                                       || NavigationService.CurrentList?.ListType == WorklistType.Event)
                                       && !AddedEvents.Any();

        /// <summary>
        /// Gets or sets the titleHeader.
        /// </summary>
        public string TitleHeader
        {
            get
            {
                return _titleheader;
            }
            set
            {
                _titleheader = value;
                // Notification uses a string literal, so renaming the property also requires
                // editing this string.
                RaisePropertyChanged("TitleHeader");
            }
        }

        /// <summary>
        /// Gets or sets the valueHeader.
        /// </summary>
        public string ValueHeader
        {
            get
            {
                return _valueheader;
            }
            set
            {
                _valueheader = value;
                RaisePropertyChanged("ValueHeader");
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The refreshPenLists Method Call.
        /// </summary>
        public void RefreshPenLists()
        {
            try
            {
                // Statuses are refreshed first because the filters below split the animals by
                // Status.
                WorklistPen?.SetAnimalStatuses();
                // The selected identifier definition is read once and applied to every animal in
                // all three lists.
                var filterItemDefinition = GetCurrentIdentifierSelected;
                // Done holds animals with a non-null status other than Queued, newest MarkedDate
                // first. For example, a status set at 10:00 appears above one set at 9:00; a null
                // status goes to to-do, and Queued goes to the queue.
                _doneAnimals = new LinkedList<WorklistAnimalViewModel>(WorklistPen.Animals?.Where(a => a.Status is not null and not ChangeStatus.Queued).OrderByDescending(a => a.MarkedDate).Select(c =>
                {
                    c.SelectedIdentifier = filterItemDefinition?.Name ?? string.Empty;
                    // Both the identify number and the cow number display are set from the same
                    // GetIdentifyValue(c.Index) result. The Select changes the pen's own animal
                    // objects rather than copies.
                    c.DisplayIdenfityNumber = GetIdentifyValue(c.Index);
                    c.DisplayCowNumber = GetIdentifyValue(c.Index);
                    c.ShowAddAnimalsLabels = false;
                    return c;
                }));

                // To-do holds animals with no status, kept in the pen's order with no sorting.
                _toDoAnimals = new List<WorklistAnimalViewModel>(WorklistPen.Animals?.Where(a => a.Status == null).Select(c =>
                {
                    c.SelectedIdentifier = filterItemDefinition?.Name ?? string.Empty;
                    c.DisplayIdenfityNumber = GetIdentifyValue(c.Index);
                    c.DisplayCowNumber = GetIdentifyValue(c.Index);
                    c.ShowAddAnimalsLabels = false;
                    return c;
                }));

                if (_refreshQueuedItems)
                {
                    // Queued animals are ordered oldest MarkedDate first, the reverse of the done
                    // list.
                    _queueAnimals = new LinkedList<WorklistAnimalViewModel>(WorklistPen.Animals
                        .Where(a => a.Status == ChangeStatus.Queued)
                        .OrderBy(a => a.MarkedDate)
                        .Select(c =>
                        {
                            c.SelectedIdentifier = filterItemDefinition?.Name ?? string.Empty;
                            c.DisplayIdenfityNumber = GetIdentifyValue(c.Index);
                            c.DisplayCowNumber = GetIdentifyValue(c.Index);
                            c.ShowAddAnimalsLabels = false;
                            return c;
                        }));
                    // UpdateQueue and the HasQueueChanges notification follow the replacement, so
                    // listeners see the new queue.
                    QueuedAnimals.ReplaceWith(_queueAnimals);
                    UpdateQueue?.Invoke(this, EventArgs.Empty);
                    RaisePropertyChanged(nameof(HasQueueChanges));
                }
                else if (HasQueueAnimals)
                {
                    // Reuses the kept queue and refreshes only DisplayIdenfityNumber and
                    // ShowAddAnimalsLabels. SelectedIdentifier and DisplayCowNumber keep their
                    // earlier values.
                    QueuedAnimals.ReplaceWith(_queueAnimals.Select(x =>
                    {
                        x.DisplayIdenfityNumber = GetIdentifyValue(x.Index);
                        x.ShowAddAnimalsLabels = false;
                        return x;
                    }));
                    UpdateQueue?.Invoke(this, EventArgs.Empty);
                    RaisePropertyChanged(nameof(HasQueueChanges));
                }

                // The to-do and done collections are replaced after the queue, and their
                // notifications are raised afterwards by name.
                ToDoAnimals.ReplaceWith(_toDoAnimals);
                DoneAnimals.ReplaceWith(_doneAnimals);

                RaisePropertyChanged("ToDoAnimals");
                RaisePropertyChanged("DoneAnimals");
                RaisePropertyChanged(nameof(HasEventOptions));
            }
            catch (Exception e)
            {
                // Any exception is reported to diagnostics and swallowed. Collections replaced
                // before the failure keep their new contents, and later ones keep their old
                // contents.
                DiagnosticsHelper.Instance?.ProcessException(e);
            }
        }

        /// <summary>
        /// The UnSelectItem Method Call.
        /// </summary>
        public void UnSelectItem()
        {
            // Writes the field directly, bypassing SelectedCowNumber, then lets listeners of
            // UnSelectItemEvent clear the view's selection.
            _selectedCowNumber = -1;
            UnSelectItemEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The UnSelectDoneItem Method Call.
        /// </summary>
        public void UnSelectDoneItem()
        {
            UnSelectDoneItemEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The SelectDoneItem Method Call.
        /// </summary>
        public void SelectDoneItem()
        {
            SelectDoneItemEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The Unselect TodoItemView Method Call.
        /// </summary>
        public void UnSelectTodoItemView()
        {
            UnSelectTodoItemEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The UnSelectTodoItem Method Call.
        /// </summary>
        public void UnSelectTodoItem()
        {
            // Clears only the IsSelected flag; SelectedAnimal itself stays set.
            if (SelectedAnimal != null) SelectedAnimal.IsSelected = false;
        }

        /// <summary>
        /// The OnRefresh Method Call.
        /// </summary>
        public void OnRefreshList()
        {
            OnRefreshEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Runs synchronously. After the filter is applied, non-empty search text re-runs the
        /// search so results show the new identifier; otherwise the search history is rebuilt.
        /// </summary>
        private void SelectIdentifyFilterCommandExecuteAsync(CowIdentityFilter filter)
        {
            SelectSpecificFilter(filter);

            if (_searchBy != null && !string.IsNullOrEmpty(_searchBy))
                OnSearchCriteriaChanged(_searchBy);
            else
                InitializeSearchHistory();
        }

        private async Task RemoveEventChangeCommandExecuteAsync(EventItemChangeViewModel eventItem)
        {
            // For an animal not on the hospital list, the selection is reset to the navigation
            // service's current worklist animal. For a hospital animal, AddedEvents is rebuilt
            // from its EventChanges and the flags derived from it are raised.
            if (!SelectedAnimal.IsHospitalListAnimal)
            {
                SelectedAnimal = NavigationService.CurrentWorlistAnimal;
            }
            else
            {
                AddedEvents.ReplaceWith(SelectedAnimal.EventChanges);
                await RaisePropertyChanged(nameof(AddedEvents));
                await RaisePropertyChanged(nameof(HasAddedEvents));
                await RaisePropertyChanged(nameof(ShowNoEventsAddedLabel));
                await RaisePropertyChanged(nameof(ShowEventList));
            }

            // Assigning StringEvents to itself runs its setter again for the current event list.
            if (SelectedAnimal != null) SelectedAnimal.StringEvents = SelectedAnimal.StringEvents;
            // Null-conditional access keeps the trace log from throwing when the event item or the
            // selection is null.
            NavigationService.FirebaseTracker.AddLog($"{nameof(WorklistAnimalsViewModel)} - Undo EventChange - EventCode: {eventItem?.EventCode} - EventName: {eventItem?.EventName} - CowNumber: {SelectedAnimal?.CowNumber}", PriorityLevel.Trace, Tags.Trace);
        }

        /// <summary>
        /// Contains no awaits, so it completes synchronously. Lists are refreshed before search
        /// mode is turned off, then the search text is cleared on a copy of the search source.
        /// </summary>
        private async Task DisableSearchCowCommandExecuteAsync()
        {
            RefreshPenLists();
            SearchMode = false;
            _searchSource.ToList().ForEach(a =>
            {
                a.SearchBy = string.Empty;
            });
        }

        private async void SetupEvents()
        {
            var currentPage = (object)NavigationService.CurrentPage;
            // Search mode uses position 0. Otherwise it uses the current pen's position in the
            // general worklist, which assumes CurrentPenNumber is found there.
            int penPos = _searchMode ? 0 : (int)NavigationService.GeneralWorklist.Pens.FindPen(CurrentPenNumber).Position;
            // The page is position divided by three, rounded up. For example, position 4 gives
            // page 2, position 3 gives 1, and position 0 gives 0.
            currentPage = (int)System.Math.Ceiling((double)penPos / (double)3);

            // Takes a snapshot of the navigation service's event entries as the options shown for
            // adding events.
            EventsOptions.ReplaceWith(NavigationService.EventEntries.ToList());
            RaisePropertyChanged(nameof(HasEventOptions));
            // Because this method is async void, callers cannot await it and do not observe its
            // exceptions.
            await PageChanged();
        }

        /// <summary>
        /// Tells the view the options of the page shown have changed.
        /// </summary>
        private Task PageChanged() => RaisePropertyChanged(nameof(EventsOptions));

        #endregion

    }
}
