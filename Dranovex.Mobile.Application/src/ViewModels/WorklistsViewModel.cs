/*
 * Loads the current dairy's open worklists, turns each into a worklist item or a task item
 * according to its type and the dairy's flags, and groups the items by calendar day for display.
 * Initialize loads the lists once. The refresh command and network status changes reload them with
 * refresh set, which skips the local read and goes to the server. After each load, a background
 * loop walks the items oldest first and decides whether each one's details must be downloaded,
 * setting the item's DetailStatus. SelectListCommandExecuteAsync checks that status before routing
 * to the task landing page or the worklist landing page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// Also serves as a paged view; PagedViewId and Title identify and label the page.
    /// </summary>
    public class WorklistsViewModel : BaseViewModel, PageViewModel.IExtendedMvxPagedViewModel
    {
        private readonly INetworkHelper _networkHelper;
        private readonly INotificationHelper _notificationHelper;
        private readonly IWorklistService _worklistService;
        private IHerdService _herdService;
        private bool _isBusy;
        /// <summary>
        /// Captured once in the constructor from the current dairy, and used by every service call
        /// in this class; no other method reassigns it.
        /// </summary>
        private ulong _dairyId;
        private bool _showEmptyState;

        private IBatchEntryService _batchEntryService;
        private readonly IDairyService _dairyService;
        private readonly IProtocolService _protocolService;

        private WorklistGroupsViewModel _groups;

        public WorklistsViewModel(IMorpheusNavigationService navigationService,
                                  INetworkHelper networkHelper,
                                  INotificationHelper notificationHelper,
                                  IWorklistService worklistService,
                                  IHerdService herdService,
                                  IBatchEntryService batchEntryService,
                                  IDairyService dairyService,
                                  IProtocolService protocolService)
        {
            // A failure during construction is logged, with a separate log entry for each
            // dependency that was null, instead of being thrown to the caller.
            try
            {
                NavigationService = navigationService;
                _networkHelper = networkHelper;
                _notificationHelper = notificationHelper;
                _worklistService = worklistService;
                // The same herd service instance is stored both as APIClientService and in
                // _herdService.
                APIClientService = _herdService = herdService;
                _batchEntryService = batchEntryService;
                _protocolService = protocolService;

                _dairyId = NavigationService.CurrentDairy.Model.Id;

                MakeSuggestionCommand = new MvxAsyncCommand(MakeSuggestionCommandExecuteAsync);

                SelectListCommand = new MvxAsyncCommand<ListViewModel>(SelectListCommandExecuteAsync);
                RefreshWorklistCommand = new MvxAsyncCommand(RefreshWorklistCommandExecuteAsync);
                GoToFAQsCommand = new MvxAsyncCommand(GoToFAQsCommandExecuteAsync);

                _dairyService = dairyService;
                Lists = new MorpheusObservableCollection<ListViewModel>();
                Groups = new WorklistGroupsViewModel(new List<ListViewModel>());

                // Worklists are shown when either the worklists tab or update tasks is enabled;
                // when both are off, Initialize skips loading entirely.
                ShowWorklists = NavigationService.CurrentDairy.EnableWorklistsTab || NavigationService.CurrentDairy.EnableUpdateTasks;

                // Removing before adding keeps at most one subscription from this instance. The
                // handler is attached only here, while ViewDisappearing and ViewDestroy remove it.
                _networkHelper.NetworkStatusChanged -= NetworkHelperOnStatusChanged;
                _networkHelper.NetworkStatusChanged += NetworkHelperOnStatusChanged;
            }
            catch (Exception e)
            {
                DiagnosticsHelper.Instance.ProcessException(e);
                if (_herdService == null)
                    NavigationService.FirebaseTracker.AddLog("HerdService = null", PriorityLevel.Error,
                        Tags.Error);
                if (_batchEntryService == null)
                    NavigationService.FirebaseTracker.AddLog("BatchEntryService = null", PriorityLevel.Error,
                        Tags.Error);
                if (_worklistService == null)
                    NavigationService.FirebaseTracker.AddLog("WorklistService = null", PriorityLevel.Error,
                        Tags.Error);
                if (_networkHelper == null)
                    NavigationService.FirebaseTracker.AddLog("NetworkHelper = null", PriorityLevel.Error, Tags.Error);
                if (NavigationService == null)
                    NavigationService.FirebaseTracker.AddLog("NavigationService = null", PriorityLevel.Error,
                        Tags.Error);
                NavigationService.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
            }
        }

        public string PagedViewId => "WorklistsViewModel";
        public string Title => LocalizedResources.Navigation_Lists;
        public string Worklist_Help_Link => LocalizedResources.Worklist_Help_Link;

        public bool ShowWorklists { get; set; }

        public bool ShowEmptyState
        {
            get => _showEmptyState;
            set
            {
                _showEmptyState = value;
                RaisePropertyChanged(() => ShowEmptyState);
            }
        }
        public IMvxAsyncCommand MakeSuggestionCommand { get; }

        public IMvxAsyncCommand<ListViewModel> SelectListCommand { get; }
        public IMvxAsyncCommand RefreshWorklistCommand { get; }
        public IMvxAsyncCommand GoToFAQsCommand { get; }

        public MvxObservableCollection<ListViewModel> Lists { get; }

        public WorklistGroupsViewModel Groups
        {
            get => _groups;
            set
            {
                _groups = value;
                RaisePropertyChanged(() => Groups);
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Falls back to id 0 when there is no current dairy summary.
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
            // Loading happens only on the first Initialize that finds Lists empty, so a later
            // Initialize keeps the items already built.
            if (!ShowWorklists || Lists.Any()) return;

            await GetOpenWorklists();
        }
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            NavigationService.CurrentPage = typeof(WorklistsViewModel);
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            _networkHelper.NetworkStatusChanged -= NetworkHelperOnStatusChanged;
            NavigationService.CurrentPage = null;
        }

        public override void ViewDisappeared()
        {
            // Runs in the background without being awaited, so the view's disappearance does not
            // wait for the update.
            Task.Run(async () => await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0));
            base.ViewDisappeared();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            _networkHelper.NetworkStatusChanged -= NetworkHelperOnStatusChanged;
            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Gets the open worklists, builds one view model per list, starts the background detail
        /// loading, and replaces Lists with the day-grouped order. Any exception is logged and
        /// swallowed, and IsBusy is reset in every case.
        /// </summary>
        private async Task GetOpenWorklists(bool refresh = false)
        {
            try
            {
                NavigationService.FirebaseTracker.AddLog("WorklistsViewModel - Refreshing Worklists",
                    PriorityLevel.Trace,
                    Tags.Trace);

                IsBusy = true;

                // With refresh set, the local read is skipped, so openWorklists is null and the
                // server path below always runs.
                var openWorklists = refresh ? null : await _worklistService.GetOpenWorklistsAsync(_dairyId)
                    .ConfigureAwait(false);

                // Queued local changes are sent before the server fetch, the same order
                // WorklistFlow follows before reconciling. The lists are then read again from
                // local storage instead of being taken from the fetch result.
                if (openWorklists == null || !openWorklists.Any() || NavigationService.NeedDataRefresh())
                {
                    await RunSafe(() => _worklistService.ProcessChangeQueue(_dairyId, NavigationService.CurrentUser.User.Id, true));
                    await _protocolService.ProcessPendingTasks(NavigationService.CurrentDairySummary.Id);
                    await RunSafe(() => _worklistService.FetchOpenWorklistsAsync(_dairyId));
                    openWorklists = await _worklistService.GetOpenWorklistsAsync(_dairyId).ConfigureAwait(false);
                }

                // When nothing is open, Lists is cleared but Groups keeps its previous content.
                ShowEmptyState = openWorklists == null || !openWorklists.Any();
                if (ShowEmptyState)
                {
                    Lists.Clear();
                    IsBusy = false;
                    return;
                }

                var worklists = new List<ListViewModel>();
                for (int i = 0; i < openWorklists.Count; i++)
                {
                    if (openWorklists[i].ListType != WorklistType.Todo)
                    {
                        if (NavigationService.CurrentDairy.EnableWorklistsTab)
                            worklists.Add(new WorklistViewModel(_batchEntryService, NavigationService, _worklistService, openWorklists[i], _herdService, _dairyService));
                    }
                    else
                    {
                        if (NavigationService.CurrentDairy.EnableUpdateTasks)
                            worklists.Add(new TaskViewModel(openWorklists[i], NavigationService, _herdService, _dairyService));
                    }

                }

                // Detail loading goes oldest first, while the displayed order built by
                // GetListOfGroups is newest first.
                var orderedWorklists = worklists.OrderBy(wl => wl.Date).ToList();
                // Each load stores a fresh token source on the navigation service, and the loop
                // checks that token before each item, so code holding the source can stop the
                // remaining downloads.
                NavigationService.CancellationTokenSource = new CancellationTokenSource();
                NavigationService.CancellationToken = NavigationService.CancellationTokenSource.Token;
                // Not awaited, so Lists is filled right away while details keep loading and each
                // item's DetailStatus changes as it finishes.
                Task.Run(async () =>
                {
                    foreach (var wl in orderedWorklists)
                    {
                        if (NavigationService.CancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        await GetWorklistDetail(wl, refresh);
                    }
                }, NavigationService.CancellationToken);

                Lists.ReplaceWith(GetListOfGroups(worklists));
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                DiagnosticsHelper.Instance?.ProcessException(e);
            }
            finally
            {
                // Resets IsBusy after success, after an exception, and after the empty-state
                // return.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Puts items in display order, newest Date first with Title breaking ties, and fills one
        /// group per calendar day. An item is flagged IsFirstInDateGroup when its group is still
        /// empty as it is added. Example: two items on a later day and one on an earlier day give
        /// later, later, earlier, with the first later item and the earlier item flagged.
        /// </summary>
        private List<ListViewModel> GetListOfGroups(List<ListViewModel> lists)
        {
            var orderedLists = new List<ListViewModel>();
            var groups = GetInitalListOfGroups(lists);

            // Sorting is by the full Date including time of day, so Title only orders items whose
            // Date values are identical.
            lists.OrderByDescending(l => l.Date)
                .ThenBy(s => s.Title)
                .ToList().ForEach(wl =>
             {
                 // A matching group always exists, because GetInitalListOfGroups builds one group
                 // for each calendar day present in the same list.
                 var groupVm = groups.FirstOrDefault(g => g.GroupDate.Date == wl.Date.Date);
                 wl.IsFirstInDateGroup = groupVm.Count == 0;
                 groupVm.Add(wl);
                 orderedLists.Add(wl);
             });
            // Fills the existing Groups object, newest day first, instead of assigning a new one.
            Groups.ReplaceWith(groups.OrderByDescending(g => g.GroupDate));
            return orderedLists;
        }

        /// <summary>
        /// Builds one empty group per distinct calendar day. Each group's date is the full Date of
        /// the first item on that day in input order; matching later compares only the .Date part,
        /// so the time of day does not affect grouping.
        /// </summary>
        private List<WorklistGroupViewModel> GetInitalListOfGroups(List<ListViewModel> worklists)
        {
            var groups = new List<WorklistGroupViewModel>();
            var list = from wl in worklists
                       group wl by wl.Date.Date into g
                       select new { g.Key, Lists = from x in g select x.Date };

            list.ToList().ForEach(d => groups.Add(new WorklistGroupViewModel(d.Lists.FirstOrDefault())));
            return groups;
        }

        private async Task GoToFAQsCommandExecuteAsync()
        {
            // Returns without opening the browser when the connection check fails.
            if (!_networkHelper.CheckConnection(true)) return;

            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlHelpWorklistsFAQs), BrowserLaunchMode.SystemPreferred);
        }

        /// <summary>
        /// Decides whether a list's details must be downloaded and then sets its DetailStatus. A
        /// list counts as updated when the locally stored copy's UpdateAt differs from the open
        /// worklist's UpdateAt.
        /// </summary>
        private async Task GetWorklistDetail(ListViewModel wl, bool refresh = false)
        {
            var worklistsUpdated = false;
            var hasDetails = _worklistService.HasWorklistDetails(wl.OpenWorklist);
            if (wl?.OpenWorklist != null && hasDetails)
            {
                var localWorklistInformation =
                    _worklistService.GetWorklistWithDetails(wl.OpenWorklist.Id, wl.OpenWorklist.DairyId).Result;
                if (localWorklistInformation != null)
                    worklistsUpdated = wl?.OpenWorklist?.UpdateAt != localWorklistInformation.UpdateAt;
            }
            if (!_worklistService.HasWorklistDetails(wl.OpenWorklist) || worklistsUpdated || (wl.ListType == WorklistType.Todo && (refresh || !hasDetails)))
            {
                await LoadWorklistDetail(wl, refresh, worklistsUpdated);
            }

            // For an updated list, the status is left to LoadWorklistDetail, which sets Complete
            // only after a successful fetch; otherwise the status stays as it was.
            if (!worklistsUpdated)
            {
                if (_worklistService.HasWorklistDetails(wl.OpenWorklist))
                    wl.DetailStatus = DetailStatus.Complete;
                else
                    wl.DetailStatus = DetailStatus.NeedsDownload;
            }
        }

        /// <summary>
        /// Does nothing offline. It also skips the fetch when a list stored for that date and
        /// details both exist and the list is not updated. Otherwise it fetches only when no list
        /// is stored for that date, on refresh, or when updated. A stored list without details that
        /// is neither refreshed nor updated is not fetched, so GetWorklistDetail marks it
        /// NeedsDownload.
        /// </summary>
        private async Task LoadWorklistDetail(ListViewModel wl, bool refresh = false,
            bool worklistsUpdated = false)
        {
            if (!_networkHelper.IsInternetConnectionAvailable) return;
            var herdWorklist = await _worklistService.GetWorklistByDate(_dairyId, wl.Id, wl.Date);
            if (herdWorklist != null && _worklistService.HasWorklistDetails(wl.OpenWorklist) &&
                !worklistsUpdated) return;

            if (herdWorklist == null || refresh || worklistsUpdated)
            {
                var result = await this.RunSafe(() => _worklistService.FetchList(_dairyId, wl.ListType, wl.Id));
                if (result)
                {
                    wl.DetailStatus = DetailStatus.Complete;
                    // On a successful fetch, the item is marked Complete and its details are
                    // recorded locally, so later HasWorklistDetails checks find them.
                    _worklistService.AddWorklistWithDetails(wl.OpenWorklist);
                }
            }
        }

        private async Task MakeSuggestionCommandExecuteAsync()
        {
            await NavigationService.Navigation.Navigate<FeedbackViewModel>();
        }

        private async Task SelectListCommandExecuteAsync(ListViewModel vm)
        {
            // Items whose details are still being collected, or still need downloading, show a
            // notice and are not opened.
            switch (vm?.DetailStatus)
            {
                case DetailStatus.Collecting:
                    _notificationHelper.ShowInfoNotification(LocalizedResources.Worklist_Loading_State);
                    return;
                case DetailStatus.NeedsDownload:
                    _notificationHelper.ShowInfoNotification(LocalizedResources.Worklist_Needs_Download_Details);
                    return;
            }

            switch (vm.ListType)
            {
                case WorklistType.Todo:
                    await TodayTaskFlow(vm);
                    break;
                default:
                    await WorklistFlow(vm);
                    break;
            }
        }

        private async Task TodayTaskFlow(ListViewModel vm)
        {
            IsBusy = true;
            // Not awaited, so the today tasks read below come from whatever has already been
            // processed.
            await Task.Delay(200);

            //run process
            Task.Run(async () => await _protocolService.ProcessPendingTasks(NavigationService.CurrentDairySummary.Id));

            var todayTask = _protocolService.GetTodayTask(_dairyId);
            var taskViewModel = vm as TaskViewModel;
            taskViewModel.TodayTasks = todayTask;
            taskViewModel.SetPens();
            // CurrentList is set before navigation.
            NavigationService.CurrentList = vm;

            NavigationService.FirebaseTracker.AddLog(
                $"{nameof(WorklistsViewModel)} - Selected Tasks - TaskId: {vm.OpenWorklist?.Id} - Open today tasks - ListDate: {vm.OpenWorklist?.ListDate}",
                PriorityLevel.Trace,
                Tags.Trace);

            IsBusy = false;
            await NavigationService.Navigation.Navigate<TaskLandingViewModel, TaskViewModel>(taskViewModel);
        }

        private async Task WorklistFlow(ListViewModel vm)
        {
            IsBusy = true;

            await Task.Delay(200);

            // The change-queue send starts before the local worklist read so the two overlap; it
            // is awaited just before reconciling.
            var sending = Task.Run(async () =>
                await RunSafe(() => _worklistService.ProcessChangeQueue(_dairyId, NavigationService.CurrentUser.User.Id,
                    true)));
            var herdWorklist = await _worklistService.GetWorklist(_dairyId, vm.Id);
            // With no stored worklist, the busy flag is cleared and the page stays open, with no
            // notification shown.
            if (herdWorklist == null)
            {
                IsBusy = false;

                return;
            }

            NavigationService.FirebaseTracker.AddLog(
                $"{nameof(WorklistsViewModel)} - Selected Worklist - WorklistId: {herdWorklist.Id} - ListName: {herdWorklist.ListName} - ListDate: {herdWorklist.ListDate}",
                PriorityLevel.Trace,
                Tags.Trace);

            // Reconcile runs before vm.Worklist is set, so the landing page receives the merged
            // list. It reads the server's changes once the queued ones are sent, as the lists'
            // refresh does, so a change deleted meanwhile is not stored again.
            await sending;
            await RunSafe(() => _worklistService.ReconcileWorklistChangesAsync(_dairyId, vm.Id,
                NavigationService.CurrentUser.User.Id, herdWorklist));

            // The reconciled worklist is assigned and CurrentList set before SetPens and
            // navigation, so the landing page receives the prepared item.
            vm.Worklist = herdWorklist;
            NavigationService.CurrentList = vm;
            vm.SetPens();
            IsBusy = false;
            await NavigationService.Navigation.Navigate<WorklistLandingViewModel, WorklistViewModel>(
                vm as WorklistViewModel);
        }

        private async Task RefreshWorklistCommandExecuteAsync()
        {
            // A manual refresh needs a connection. When it passes, the reload runs with refresh
            // set and reads the lists from the server.
            if (!_networkHelper.CheckConnection(true)) return;

            await GetOpenWorklists(true);
        }

        private void NetworkHelperOnStatusChanged(object sender, EventArgs e)
        {
            // Reloads from the server on every status change, whether the connection was gained or
            // lost. It runs in the background, so the event raiser does not wait.
            Task.Run(async () =>
                await GetOpenWorklists(true));
        }
    }
}
