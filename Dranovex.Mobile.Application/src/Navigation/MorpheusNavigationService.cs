/*
 * Holds the shared session state that screens read and write between navigations, and drives the
 * opening of a dairy. NavigateToDairyAsync sets the user and refreshes the dairy's product type.
 * It then reloads or refreshes the local herd package and builds the herd list and current cow
 * before the dairy view model and its item lists. Finally it sends queued herd changes and opens
 * the home tab. State changes reach listeners through events such as CowChanged, LastUpdateChanged
 * and OpenTasksChanged. Agreement approval uses a ManualResetEvent: one handler opens the
 * agreements screen and blocks until the navigation close handler signals it.
 */
namespace Dranovex.Mobile.Application.Navigation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using MvvmCross.Navigation;
    using MvvmCross.Navigation.EventArguments;
    using MvvmCross.Plugin.Messenger;
    using MvvmCross.ViewModels;
    using Dranovex.Mobile.Application.AppCenter;
    using Dranovex.Mobile.Application.Extensions;
    using Dranovex.Mobile.Application.Helpers;
    using Dranovex.Mobile.Application.Messages;
    using Dranovex.Mobile.Application.ViewModels;
    using Dranovex.Mobile.Application.ViewModels.BatchEntries;
    using Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols;
    using Dranovex.Mobile.Application.ViewModels.Cohs.EditCowItem;
    using Dranovex.Mobile.Application.ViewModels.Tasks;
    using Dranovex.Mobile.Application.ViewModels.Tasks.Filters;
    using Dranovex.Mobile.Application.ViewModels.Worklist;
    using Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist;
    using Dranovex.Mobile.Domain.CarePackages;
    using Dranovex.Mobile.Domain.LocalStorage;
    using Dranovex.Mobile.Domain.Services;
    using Dranovex.Mobile.Domain.Services.Interfaces;
    using Dranovex.Mobile.Data.Entities;
    using Dranovex.Models.Herd;
    using Dranovex.Models.Ops;
    using IdentificationType = Dranovex.Mobile.Data.Entities.IdentificationType;
    using Task = System.Threading.Tasks.Task;

    public class MorpheusNavigationService : IMorpheusNavigationService
    {
        private const string BName = "BNAME";
        /// <summary>
        /// Value the applied-filter counters are reset to when task filters are cleared.
        /// </summary>
        private const int InitialCountValue = 0;

        private readonly ILocalStorage _localStorage;
        private readonly IHerdService _herdService;
        private readonly IDairyService _dairyService;
        private readonly IProtocolService _protocolService;
        private readonly ISessionManager _sessionManager;
        private readonly IMvxMessenger _messenger;
        private readonly INetworkHelper _networkHelper;
        private readonly IFirebaseTracker _firebaseTracker;
        private readonly DairyProductsHelper _dairyProductsHelper;
        /// <summary>
        /// The token is kept in a field because MvvmCross messenger subscriptions are held weakly
        /// by default and stop firing once their token is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _dataUpdateSubscriptionToken;

        private CowViewModel _currentCow;
        private string _addedAnimal;
        private DateTimeOffset? _lastUpdateTimestamp;
        /// <summary>
        /// Starts unsignaled; OnAgreementsApprovalRequired resets it and waits on it, and
        /// NavigationOnAfterClose sets it.
        /// </summary>
        private readonly ManualResetEvent _agreementsManualResetEvent = new ManualResetEvent(false);
        private int _openTaskCount;

        public bool IsBusy { get; set; } = false;

        // This flag tells to LSV to not navigate to cowcard when clicking a cow from a task list
        public bool DisableCowNavigation { get; set; } = false;

        /// <summary>
        /// Keeps a second heartbeat dialog from opening while one is on screen; it is cleared once
        /// the dialog returns.
        /// </summary>
        private bool modal_displayed = false;

        public IEnumerable<IGrouping<int, ProtocolAction>> PensTasks { get; set; }

        public event EventHandler<TagAssignationEvent> RunFlowAfterTagAssignment;
        public event EventHandler<ProtocolItemViewModel> CloseFlowAfterPenSelection;
        public event EventHandler<ulong> CowChanged;
        public event EventHandler<string> AddedNewAnimal;
        public event EventHandler NewCPDownloaded;
        public CowIndexViewModel CurrentCowIndex { get; set; }
        public TasksViewModel CurrentTaskList { get; set; }
        public bool AddedEventFlow { get; set; }

        public event EventHandler<LastUpdateChangedEventArgs> LastUpdateChanged;
        
        /// <summary>
        /// Null when no identity filters are loaded; an empty list makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public CowItemDefinition CurrentIdentityFilterDefault => DairyCowIdentityFilters?[0];

        public event EventHandler<bool> DairyNotUpToDateDC305;

        public event EventHandler<int> OpenTasksChanged;

        public MorpheusNavigationService(
            IMvxNavigationService navigationService,
            ILocalStorage localStorage,
            IHerdService herdService,
            IDairyService dairyService,
            IProtocolService protocolService,
            ISessionManager sessionManager,
            IMvxMessenger messenger,
            INetworkHelper networkHelper,
            IFirebaseTracker firebaseTracker,
            DairyProductsHelper dairyProductsHelper)
        {
            Navigation = navigationService;
            _localStorage = localStorage;
            _herdService = herdService;
            _dairyService = dairyService;
            _protocolService = protocolService;
            _sessionManager = sessionManager;
            _messenger = messenger;
            _networkHelper = networkHelper;
            _firebaseTracker = firebaseTracker;
            _dairyProductsHelper = dairyProductsHelper;

            // These two subscriptions form the agreements handshake: the first handler blocks, and
            // the second releases it when the right screen closes.
            _sessionManager.AgreementsApprovalRequired += OnAgreementsApprovalRequired;
            Navigation.AfterClose += NavigationOnAfterClose;

            // Online updates stamp the current time; offline updates fall back to the dairy
            // summary's LastUpdate, and if that is null the setter ignores it and keeps the
            // previous value.
            _dataUpdateSubscriptionToken = _messenger.Subscribe((DataUpdateMessage m) =>
                LastUpdateTimestamp = m.IsOnline ? DateTimeOffset.Now : CurrentDairy?.Summary?.LastUpdate);

            FilteredHerd = new MorpheusObservableCollection<CowIndexViewModel>();
            AppliedFilters = new MorpheusObservableCollection<HerdFilterBase>();
            CurrentTasks = new MorpheusObservableCollection<TaskItemViewModel>();
            TodoFilteredTask = new MorpheusObservableCollection<TaskItemViewModel>();
            DoneFilteredTask = new MorpheusObservableCollection<TaskItemViewModel>();
            TaskAppliedFilters = new MorpheusObservableCollection<TaskFilterBase>();
            UsedEmbryos = new List<ulong>();
            DairyAssignableIdsItems = new List<int>();
            TodayTasks = new List<TaskItemViewModel>();
        }

        /// <summary>
        /// Compares the stored release version with the fixed version "1.35.3". Older or missing
        /// versions stamp that value, save the summary and return true; an equal or newer version
        /// returns false. For example, a stored "1.20" parses as 1.20, which is less than 1.35.3,
        /// so the method returns true and saves "1.35.3". After a successful save, later calls
        /// return false. Any exception returns true, such as a malformed version string rejected by
        /// the Version constructor.
        /// </summary>
        public bool NeedDataRefresh()
        {
            try
            {
                if (CurrentDairySummary.ReleaseVersion != null)
                {
                    Version currentReleaseVersion = new Version(CurrentDairySummary.ReleaseVersion);
                    Version releaseVerionForMetric = new Version("1.35.3");
                    bool valueReturn = releaseVerionForMetric > currentReleaseVersion;
                    if (valueReturn)
                    {
                        CurrentDairySummary.ReleaseVersion = "1.35.3";
                        _dairyService.SaveDairySummary(CurrentUser.User.Id, CurrentDairySummary);
                        return true;
                    }
                    else
                        return false;                  
                }
                else
                {
                    CurrentDairySummary.ReleaseVersion = "1.35.3";
                    _dairyService.SaveDairySummary(CurrentUser.User.Id, CurrentDairySummary);
                    return true;
                }
            }
            catch (Exception ex)
            {
                DiagnosticsHelper.Instance.ProcessException(ex);
                return true;
            }
        }

        public async Task NavigateToDairyAsync(DairySummary dairy, Action<int> progressInPercentage, bool isInternetConnectionAvailable, bool forcePreGenerationCP = false, bool tryGetNewDataForce = false)
        {

            // Must run first: RefreshDairyProductType, the reload calls and LoadDairyInfoAsync all
            // read CurrentUser.
            CurrentUser = new UserViewModel(_sessionManager.CurrentUser);

            // New data is requested only when online with automatic care packages enabled;
            // tryGetNewDataForce adds to this in the reload calls, so it can request new data even
            // offline.
            var tryGetNewData = isInternetConnectionAvailable && CurrentUser.User.Settings.IsCarePkgAutomatic;

            var successOperation = false;
            await RefreshDairyProductType(dairy);

            // On-demand dairies take their own path unless forcePreGenerationCP forces the
            // pre-generated package path below.
            if (dairy.IsOnDemandCP && !forcePreGenerationCP)
            {
                if (CurrentUser.User.Settings.IsCarePkgAutomatic & isInternetConnectionAvailable)
                {
                    // With automatic packages and a connection, the on-demand refresh must succeed
                    // or opening the dairy fails with an exception.
                    successOperation = await _localStorage.RefreshDairyOnDemandAsync(CurrentUser.User, dairy, progressInPercentage);
                    if (!successOperation)
                        throw new Exception();
                }
                else
                {
                    successOperation = await _localStorage.ReloadDairyOnDemandAsync(CurrentUser.User, dairy, progressInPercentage, tryGetNewData || tryGetNewDataForce);
                    // A failed reload is tolerated as long as a herd is already in local storage;
                    // without one the dairy cannot be shown.
                    if (!successOperation && _localStorage.Herd is null)
                        throw new Exception();
                }
            }
            else
            {
                // The result is not checked here; it only feeds the clear step below.
                successOperation = await _localStorage.ReloadDairyAsync(CurrentUser.User, dairy, progressInPercentage, tryGetNewData || tryGetNewDataForce);
            }

            // Order matters: LoadCowsAsync sets Herd and CurrentCow, and LoadDairyInfoAsync then
            // assigns CurrentDairySummary, which the queue calls below dereference.
            await LoadCowsAsync(dairy);
            await LoadDairyInfoAsync(dairy);

            await _herdService.SendCowItemQueueAsync(CurrentDairySummary.Id);
            await _herdService.SendDairyCowsCreatedQueueAsync(CurrentDairySummary.Id);
            // The last argument is true only for an on-demand dairy whose load reported success.
            _herdService.ClearLocalDataAlreadySent(CurrentDairySummary.Id, CurrentDairySummary.HerdPackageMetadata.LastModified, CurrentDairySummary.IsOnDemandCP && successOperation);
            await Navigation.Navigate<HomeTabViewModel>(true);

            // The new-package message is published only for the automatic online case, not when
            // new data was merely forced.
            if (tryGetNewData)
                await SetNewPackageNotification();

            // The heartbeat check makes a network call, so it runs only when a connection is
            // present.
            if (_networkHelper.CheckConnection(false, false))
                await ShowLabelDatNotIsUpTodate();

        }

        /// <summary>
        /// Reads CurrentUser, so it needs the user set first, and it saves the summary on every
        /// call even when the type is unchanged.
        /// </summary>
        public async Task RefreshDairyProductType(DairySummary dairy)
        {
            // This ensures that the DairySummary ProductType is up to date
            dairy.ProductType = await CheckDairyProductType(dairy.Id, CurrentUser.User.Id);

            _dairyService.SaveDairySummary(CurrentUser.User.Id, dairy);
        }

        private async Task<DairyProductType> CheckDairyProductType(ulong dairyId, ulong userId)
        {
            var features = await _dairyService.GetDairyFeatures(dairyId, userId);
            // With no features returned, the dairy is treated as having no product type.
            return features?.ProductType ?? DairyProductType.None;
        }

        public DateTimeOffset? LastUpdateTimestamp
        {
            get
            {
                return _lastUpdateTimestamp;
            }
            set
            {
                try
                {
                    // Null is ignored, so an offline update without a summary LastUpdate keeps the
                    // last known time.
                    if (value is null)
                        return;

                    // Setting the same value again does not re-raise LastUpdateChanged.
                    if (_lastUpdateTimestamp == value)
                        return;

                    _lastUpdateTimestamp = value;

                    // Handlers get the dairy's time zone, which is null before a dairy is loaded;
                    // any exception from a handler is caught and discarded, so the setter never
                    // throws.
                    LastUpdateChanged?.Invoke(this, new LastUpdateChangedEventArgs(_lastUpdateTimestamp, CurrentDairy?.TimeZone));
                }
                catch (Exception)
                {

                }
            }
        }

        public IMvxNavigationService Navigation { get; }
        public AddEventViewModel AddEventViewModelInstance { get; set; }        

        public UserViewModel CurrentUser { get; set; }

        public ListViewModel CurrentList { get; set; }
        public bool RetainScannerStatus { get; set; }

        public bool FromEvents { get; set; }

        public CowViewModel FemaleSelected { get; set; }
        public bool AddEventFromCowcard { get; set; }
        public bool AvoidShow { get; set; }
        public bool BackToTheCowcard { get; set; }
        public DairyViewModel CurrentDairy { get; set; }
        public DairySummary CurrentDairySummary { get; set; }

        public List<int> DairyAssignableIdsItems { get; set; }
        public List<int> DairyScannableIdsItems { get; set; }
        public List<string> DairyQuarters { get; set; }

        public bool CurrentDairyWriteAccess
        {
            // True only when the user's writable dairies include the current dairy's id; with no
            // current user the result is false.
            get => CurrentUser?.User.WritableDairies.Any(d => d == CurrentDairy?.Model.Id) ?? false;
        }

        public bool IsDairyNotUpToDateDC305 { get; set; }

        public bool UndoOpenTaskFlow { get; set; }
        public List<int> DairySelectableItemsToShow { get; set; }
        public List<CowItemDefinition> DairyCowIdentityFilters { get; set; }
        public EventItemChangeViewModel CurrentEvent { get; set; }
        public EditCowItemViewModel CurrentItemEntry { get; set; }
        public FreshAndFrozenItemViewModel CurrentFreshAndFrozenEmbryo { get; set; }

        public bool FromEventList { get; set; }
        public WorklistAnimalViewModel CurrentWorlistAnimal { get; set; }
        public VetlistAddEventViewModel VetlistAddEventViewModelInstance { get; set; }
        public IdentificationType? IdentificationType { get; set; }

        public bool AllPenMode { get; set; }

        public CowViewModel CurrentCow
        {
            get
            {
                return _currentCow;
            }
            set
            {
                // The value and its Cow must be non-null, because SetCowProperties and the event
                // both dereference them.
                _currentCow = value;
                SetCowProperties();
                // Handlers receive only the cow id, raised after the source farm name has been
                // filled in.
                CowChanged?.Invoke(this, _currentCow.Cow.Id);
            }
        }

        public string AddedAnimal
        {
            get
            {
                return _addedAnimal;
            }
            set
            {
                // Raises AddedNewAnimal on every assignment, even when the value is unchanged.
                _addedAnimal = value;
                AddedNewAnimal?.Invoke(this, _addedAnimal);
            }
        }

        public IList<CowIndexViewModel> Herd { get; set; }

        /// <summary>
        /// Loads every cow (offset 0, count int.MaxValue, no filter), drops null entries and sorts
        /// by CowNumber. Source farm names are resolved only when DotIdFactor is positive. It then
        /// resets the filtered view and makes the lowest-numbered cow current. For example, cows
        /// numbered 12, 3 and 7 become the order 3, 7, 12, and cow 3 is fetched as CurrentCow.
        /// </summary>
        public async Task LoadCowsAsync(DairySummary dairy)
        {
            bool bnameEnabled = IsBnameEnabled();

            var isSourceFarmDairy = _herdService.DotIdFactor > 0;

            var cows = _herdService.GetCows(0, int.MaxValue, null)?.Where(a => a != null).ToList() ?? new List<CowIndex>();

            Herd = cows.OrderBy(c => c.CowNumber).Select(c =>
                new CowIndexViewModel(c, _herdService.DotIdFactor, bnameEnabled, isSourceFarmDairy ? GetSourceFarmName(c.SourceFarmId) : string.Empty, _herdService.ReverseDotId)).ToList();
            // Replacing the filtered list and clearing applied filters keeps filter state from a
            // previously opened dairy from carrying over.
            FilteredHerd.ReplaceWith(new MvxObservableCollection<CowIndexViewModel>(Herd));
            AppliedFilters.Clear();

            // Requires at least one cow: First throws InvalidOperationException on an empty herd.
            // Herd is assigned before CurrentCow because the CurrentCow setter looks up Herd.
            var defaultCow = await _herdService.FetchCowAsync(dairy.Id, Herd.First().Index.DairyCowId);
            CurrentCow = new CowViewModel(defaultCow, _herdService);
        }

        /// <summary>
        /// Builds CurrentDairy from the herd package in local storage, which must already be loaded
        /// because the first lines dereference _localStorage.Herd directly. It then loads the
        /// item-id lists and quarters and raises NewCPDownloaded once every field is set.
        /// </summary>
        public async Task LoadDairyInfoAsync(DairySummary dairySummary)
        {
            var dairy = _localStorage.Herd.Dairy;
            var dairyProfile = _localStorage.Herd.Profile;
            var zones = _localStorage.Herd.Zones;
            var image = await _dairyService.GetDairyImageAsync(dairyProfile);
            var bnameEnabled = IsBnameEnabled();
            var items = GetFilteredItems();
            var sourceFarms = _localStorage.Herd.SourceFarms ?? new List<SourceFarm>();

            CurrentDairy = new DairyViewModel(CurrentUser.User.Id, dairy, dairyProfile, dairySummary, image, zones,
                items, bnameEnabled, sourceFarms, _dairyProductsHelper);

            // Products are refreshed before the summary and id lists are assigned, so
            // NewCPDownloaded handlers see a complete dairy.
            await CurrentDairy.RefreshDairyProducts();

            CurrentDairySummary = dairySummary;

            DairyAssignableIdsItems = await CurrentDairy.RunSafe(async () => (List<int>)await _herdService.GetAssignableIdsItemsAsync(dairySummary.Id));
            DairyScannableIdsItems = await CurrentDairy.RunSafe(async () => (List<int>)await _herdService.GetScannableIdsItemsAsync(dairySummary.Id));
            DairyQuarters = await CurrentDairy.RunSafe(async () => (List<string>)await _herdService.GetQuartersAsync(dairySummary.Id));
            // Keeps the scannable ids that are also assignable, in scannable order. For example,
            // scannable [5, 9, 2] and assignable [2, 5] give [5, 2]. If either list is null, the
            // result is empty.
            DairySelectableItemsToShow = DairyScannableIdsItems != null && DairyAssignableIdsItems != null ? DairyScannableIdsItems.Where(scannableItemId => DairyAssignableIdsItems.Any(assignableItemId => assignableItemId == scannableItemId)).ToList() : new List<int>();
            DairyCowIdentityFilters = _localStorage.Herd?.DairyCowIdentityFilters?.ToList();

            IsDotIdFactorEnabled = _herdService.DotIdFactor > 0;

            // Raised last so handlers read the new CurrentDairy, id lists and
            // IsDotIdFactorEnabled.
            NewCPDownloaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the event with the flow stored in FlowToRunAfterTagAssignment; the caller sets
        /// that property first. With no awaits inside, the task completes synchronously.
        /// </summary>
        public async Task ContinueFlowAfterTagAssignation()
        {
            RunFlowAfterTagAssignment?.Invoke(this, FlowToRunAfterTagAssignment);
        }

        /// <summary>
        /// Only forwards the protocol item to CloseFlowAfterPenSelection handlers; completes
        /// synchronously.
        /// </summary>
        public async Task CloseProtocolFlowAfterPenSelection(ProtocolItemViewModel protocolItem)
        {
            CloseFlowAfterPenSelection?.Invoke(this, protocolItem);
        }

        #region DC305 - Heartbeats

        /// <summary>
        /// Flags the dairy as not up to date when its last heartbeat is 24 hours old or more, and
        /// shows a dialog first. Otherwise it flags the dairy as up to date. For example, a
        /// heartbeat 30 hours old gives ValidAsOf+24h, six hours ago, which is at or before now, so
        /// the dialog reports 30 hours. Any failure is logged and treated as up to date.
        /// </summary>
        public async Task ShowLabelDatNotIsUpTodate()
        {
            try
            {
                var heartbeatDC = await _dairyService.GetLastHeartbeatsByDairy(CurrentDairySummary.Id);                

                // validHeartBeat is true when ValidAsOf exists and is at least 24 hours in the
                // past, and false when it is missing or more recent.
                var validHeartBeat = heartbeatDC?.ValidAsOf != null && heartbeatDC.ValidAsOf.Value.AddHours(24) <= DateTimeOffset.Now;
              
                if (validHeartBeat)
                {
                    // If a dialog is already showing, nothing is set or raised on this call.
                    if (!modal_displayed)
                    {
                        modal_displayed = true;

                        var timeToHeartBeat = DateTimeOffset.Now - heartbeatDC.ValidAsOf;
                        // Math.Round rounds to the nearest hour, with halves going to the even
                        // number, so 30.6 gives 31 and 30.5 gives 30.
                        var hsMore = Math.Round(timeToHeartBeat.Value.TotalHours);                        

                        var dialogParams = new MorpheusDialogParameters()
                        {
                            Title = LocalizedResources.DC305_UpToDate_Title,
                            Description = string.Format(LocalizedResources.DC305_UpToDate_Description, heartbeatDC.ValidAsOf?.ToString(CurrentDairy.TimeZone, false, UserViewModel.ShortDateFormat), hsMore),
                            SecondaryActionText = LocalizedResources.DC305_UpToDate_Continue,
                            PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
                        };

                        // Awaits until the dialog returns, so the flag and event below fire only
                        // after the user closes it.
                        await Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParams);

                        modal_displayed = false;

                        IsDairyNotUpToDateDC305 = true;
                        DairyNotUpToDateDC305?.Invoke(this, true);
                    }
                }
                else
                {
                    IsDairyNotUpToDateDC305 = false;
                    DairyNotUpToDateDC305?.Invoke(this, false);
                }

            }
            catch (Exception ex)
            {
                // A failed heartbeat lookup clears the not-up-to-date state rather than leaving
                // the previous value.
                IsDairyNotUpToDateDC305 = false;
                DairyNotUpToDateDC305?.Invoke(this, false);
                FirebaseTracker.LogException(ex, GetExceptionInfo());
            }
        }

        #endregion DC305 - Heartbeats

        public Dictionary<string, string> GetExceptionInfo()
        {
            return Dranovex.Mobile.Application.AppCenter.DiagnosticsHelper.Instance.GetExceptionInfo();
        }

        /// <summary>
        /// Resets both the committed and the Tmp selections of the to-do tab, so reopening the
        /// filter screen shows no pending choices either.
        /// </summary>
        public void ClearTodoTasksFilters()
        {
            TodoTaskTypeFilterSelection = TaskTypeOptions.AllTaskTypes;
            TodoTaskProtocolTypeFilterSelection = ProtocolTypeOptions.AllProtocolTypes;
            TodoTaskExcludeOverdueFilterSelection = TaskOverdueOptions.IncludeOverdue;
            TodoTaskRequiredFilterSelection = false;
            TodoTaskProtocolFilterSelection = null;
            TmpTodoTaskProtocolFilterSelection = null;
            TodoTaskResponsibleFilterSelection = null;
            TmpTodoTaskResponsibleFilterSelection = null;
            TodoAppliedTaskFiltersCount = InitialCountValue;
        }

        /// <summary>
        /// The done tab mirrors the to-do reset, with a status filter in place of the overdue
        /// filter.
        /// </summary>
        public void ClearDoneTasksFilters()
        {
            DoneTaskTypeFilterSelection = TaskTypeOptions.AllTaskTypes;
            DoneTaskStatusFilterSelection = TaskStatusOptions.AllTaskStatus;
            DoneTaskProtocolTypeFilterSelection = ProtocolTypeOptions.AllProtocolTypes;
            DoneTaskRequiredFilterSelection = false;
            DoneTaskProtocolFilterSelection = null;
            TmpDoneTaskProtocolFilterSelection = null;
            DoneTaskResponsibleFilterSelection = null;
            TmpDoneTaskResponsibleFilterSelection = null;
            DoneAppliedTaskFiltersCount = InitialCountValue;
        }

        public void ClearGridListViewOptions()
        {
            CurrentOpenTaskListViewOption= ListViewOptions.ListView;
            CurrentTodoListViewOption = ListViewOptions.ListView;
            CurrentHospitalListViewOption = ListViewOptions.ListView;
            CurrentVetlListViewOption = ListViewOptions.ListView;
            CurrentEventListViewOption = ListViewOptions.ListView;
        }


        /// <summary>
        /// Returns a snapshot list; later changes to CurrentTasks do not affect it.
        /// </summary>
        public List<TaskItemViewModel> TodoTasks()
        {
            return CurrentTasks.Where(x => x.TaskStatus == (ActionStatus.ToDo) || x.TaskStatus == (ActionStatus.ToDo)).ToList();
        }
        public List<TaskItemViewModel> DoneTasks()
        {
            // Done covers both skipped and completed tasks.
            return CurrentTasks.Where(x => x.TaskStatus == (ActionStatus.Skipped) || x.TaskStatus == (ActionStatus.Completed)).ToList();
        }

        public bool MarkAsDone { get; set; }

        public IFirebaseTracker FirebaseTracker => _firebaseTracker;

        public Type CurrentPage { get; set; }

        /// <summary>
        /// The worklist whose pens are being worked: the open list.
        /// </summary>
        public ListViewModel GeneralWorklist => CurrentList;

        public Dranovex.Mobile.Data.Entities.WorklistType? CurrentListType => CurrentList?.ListType;

        /// <summary>
        /// The dairy's event definitions as entries the worklist offers for an animal.
        /// </summary>
        public IList<EventEntryItemViewModel> EventEntries => _localStorage.Herd?.EventEntryDefinitions?.Select(x => new EventEntryItemViewModel
        {
            EventCode = (Dranovex.Models.Herd.StandardEventCode)x.EventCode,
            EventName = x.EventName,
            EventDisplayName = x.EventName,
            EventNumber = x.EventCode.ToString(),
            Statement = x.Statement,
            ExpandedStatement = x.ExpandedStatement,
            StandardEventCode = x.StandardEventCode,
            Items = x.Items,
            Definition = x,
            Protocols = x.Protocols
        }).ToList() ?? new List<EventEntryItemViewModel>();
        public bool RunFlowForAssignTag { get; set; }
        public string ElectronicId { get; set; }
        public TagAssignationEvent FlowToRunAfterTagAssignment { get; set; }

        public bool ShowEditItemNotification { get; set; }
        public bool EditItemsSuccess { get; set; }

        public DataSourceType DataSourceCowcard { get; set; }
        
        public IList<EditCowItemViewModel> CurrentItemEntryDefinitions { get; set; }

        public bool BlockedScanning { get; set; }
        public bool FromCowcard { get; set; }
        public IList<ulong> UsedEmbryos { get; set; }

        public CalfItemViewModel CurrentCalfEntry { get; set; }
        public PrevBreedingItemViewModel CurrentCDatEntry { get; set; }
        public CancellationTokenSource CancellationTokenSource { get; set; }
        public CancellationToken CancellationToken { get; set; }
        public CowCardSegment CurrentCowCardTab { get; set; }
        public bool IsDotIdFactorEnabled { get; set; }
        public IList<TaskItemViewModel> TodayTasks { get; set; }


        public int OpenTaskCount
        {
            get
            {
                return _openTaskCount;
            }
            set
            {
                _openTaskCount = value;
                // Raises OpenTasksChanged on every assignment, even when the count is unchanged.
                OpenTasksChanged?.Invoke(this, _openTaskCount);
            }
        }

        public Filter OpenTaskFilterTodo { get; set; }
        public Filter OpenTaskFilterDone { get; set; }

        /// <summary>
        /// Counts the cow's open tasks for the given dairy through the protocol service and assigns
        /// the total, which raises OpenTasksChanged.
        /// </summary>
        public async Task RefreshOpenTaskCount(DairySummary dairy, CowViewModel cow)
        {
            var taskResults = await _protocolService.GetCowOpenTaskAsync(dairy.Id, cow.Cow.Id);
            OpenTaskCount = taskResults.Count;
        }

        #region Filters
        public TaskFilterViewModel TaskFilterViewModelInstance { get; set; }

        public MvxObservableCollection<CowIndexViewModel> FilteredHerd { get; }
        public MvxObservableCollection<HerdFilterBase> AppliedFilters { get; }
        public MvxObservableCollection<TaskItemViewModel> CurrentTasks { get; }
        public MvxObservableCollection<TaskItemViewModel> TodoFilteredTask { get; }
        public MvxObservableCollection<TaskItemViewModel> DoneFilteredTask { get; }
        public MvxObservableCollection<TaskFilterBase> TaskAppliedFilters { get; }

        public TaskTypeOptions TodoTaskTypeFilterSelection { get; set; }
        public TaskTypeOptions DoneTaskTypeFilterSelection { get; set; }

        public TaskStatusOptions DoneTaskStatusFilterSelection { get; set; }

        public ProtocolTypeOptions TodoTaskProtocolTypeFilterSelection { get; set; }
        public ProtocolTypeOptions DoneTaskProtocolTypeFilterSelection { get; set; }

        public ProtocolPlan TodoTaskProtocolFilterSelection { get; set; }
        public ProtocolPlan DoneTaskProtocolFilterSelection { get; set; }

        public ProtocolPlan TmpTodoTaskProtocolFilterSelection { get; set; }
        public ProtocolPlan TmpDoneTaskProtocolFilterSelection { get; set; }

        public Responsible TodoTaskResponsibleFilterSelection { get; set; }
        public Responsible DoneTaskResponsibleFilterSelection { get; set; }

        public Responsible TmpTodoTaskResponsibleFilterSelection { get; set; }
        public Responsible TmpDoneTaskResponsibleFilterSelection { get; set; }

        public TaskOverdueOptions TodoTaskExcludeOverdueFilterSelection { get; set; }

        public bool TodoTaskRequiredFilterSelection { get; set; }
        public bool DoneTaskRequiredFilterSelection { get; set; }


        public int TodoAppliedTaskFiltersCount { get; set; }
        public int DoneAppliedTaskFiltersCount { get; set; }


        public TaskTabs CurrentTaskTab { get; set; }

        public ListViewOptions CurrentOpenTaskListViewOption { get; set; }
        public ListViewOptions CurrentTodoListViewOption { get; set; }
        public ListViewOptions CurrentHospitalListViewOption { get; set; }
        public ListViewOptions CurrentVetlListViewOption { get; set; }
        public ListViewOptions CurrentEventListViewOption { get; set; }

        public EmbryoCriteriaFilter SelectedEmbryoFilterCriteria { get; set; }

        #endregion

        #region Private methods

        private void OnAgreementsApprovalRequired(object sender, EventArgs e)
        {
            // Resetting first clears any leftover signal, for example from an earlier dialog
            // closed with the secondary action, so the wait below cannot pass at once.
            _agreementsManualResetEvent.Reset();

            // The navigation task is not awaited; Task.FromResult only wraps it.
            Task.FromResult(Navigation.Navigate<AgreementsViewModel>());

            // Blocks the thread that raised the session manager's event until
            // NavigationOnAfterClose signals.
            _agreementsManualResetEvent.WaitOne();
        }

        /// <summary>
        /// Clears both tabs' selections and drops the saved filters and the filter view model
        /// instance, so the next filter screen starts fresh.
        /// </summary>
        public void ClearOpenTaskFilters()
        {
            ClearDoneTasksFilters();
            ClearTodoTasksFilters();
            OpenTaskFilterDone = null;
            OpenTaskFilterTodo = null;
            TaskFilterViewModelInstance = null;
        }

        /// <summary>
        /// Reloads quarters for the current dairy; CurrentDairy and CurrentDairySummary must
        /// already be set.
        /// </summary>
        public async Task GetQuartersAsync()
        {
            DairyQuarters = await CurrentDairy.RunSafe(async () => (List<string>)await _herdService.GetQuartersAsync(CurrentDairySummary.Id));
        }

        private void NavigationOnAfterClose(object sender, IMvxNavigateEventArgs e)
        {
            // Any MorpheusDialogViewModel closed with the secondary action also releases the wait,
            // including the heartbeat dialog, whose preferred action is secondary.
            bool canResolveAggrements = e.ViewModel is AgreementsViewModel ||
                                        (e.ViewModel as MorpheusDialogViewModel)?.SelectedAction ==
                                        MorpheusDialogViewModel.UserAction.SecondaryAction;

            if (canResolveAggrements)
                _agreementsManualResetEvent.Set();
        }

        private bool IsBnameEnabled()
        {
            // True only when the dairy's item definitions include the body condition score
            // standard item; a missing herd or missing definitions give false.
            return _localStorage.Herd?.ItemsDefinition?.Any(def => def.StandardItemNumber == (int)SacredItemNumber.BodyConditionScore) == true;
        }

        /// <summary>
        /// Picks the definitions whose ItemNumber is one of ten fixed items, keeping their
        /// definition order. Herd and ItemsDefinition must be non-null, since both are dereferenced
        /// directly.
        /// </summary>
        private IList<CowItemDefinition> GetFilteredItems()
        {
            var sacredItemNumbers = new List<SacredItemNumber>
            {
                SacredItemNumber.BodyConditionScore,
                SacredItemNumber.AgeForHeifer,
                SacredItemNumber.AgeForCow,
                SacredItemNumber.PregnantDays,
                SacredItemNumber.DIM,
                SacredItemNumber.AverageMilk,
                SacredItemNumber.LastFourWeekAverageMilk,
                SacredItemNumber.TDAT,
                SacredItemNumber.DaysSinceLastTest,
                SacredItemNumber.CalvingAge
            }.ConvertAll(s => (int)s);

            return _localStorage.Herd.ItemsDefinition
                .Where(i => sacredItemNumbers.Contains(i.ItemNumber))
                .ToList();
        }

        private string GetSourceFarmName(ulong sourceFarmId)
        {
            // Id zero means the cow has no source farm.
            if (sourceFarmId == 0)
                return string.Empty;

            // An unknown id or missing farm list gives an empty name rather than null.
            return _localStorage.Herd.SourceFarms?.FirstOrDefault(sf => sf.Id == sourceFarmId)?.SourceFarmName ?? string.Empty;
        }

        private void SetCowProperties()
        {
            // Fills in a missing source farm name from the matching herd entry by CowNumber, but
            // only for dairies with a positive DotIdFactor. With no match, the name is set to
            // null.
            if (_herdService.DotIdFactor > 0 && string.IsNullOrWhiteSpace(CurrentCow.Cow.SourceFarmName))
            {
                CowIndexViewModel cowIndex = Herd.FirstOrDefault(c => c.CowNumber == CurrentCow.Cow.CowNumber);
                CurrentCow.Cow.SourceFarmName = cowIndex?.SourceFarmName;
            }
        }

        private async Task SetNewPackageNotification()
        {
            // Publishes on a thread-pool thread and awaits it, so subscribers' delivery work does
            // not run on the calling thread.
            await Task.Run(() => _messenger.Publish(new NewPackageMessage(this)));
        }
        #endregion
    }
}
