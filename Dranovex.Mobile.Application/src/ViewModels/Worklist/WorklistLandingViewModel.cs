/*
 * Backs a worklist landing screen that gets a WorklistViewModel in Prepare, shows its pens with
 * progress totals, and offers commands to open a pen, process queued changes, go back or open
 * help. Opening a pen of a Breeding, Dairy or Veterinary list first rebuilds each affected
 * animal's event changes from stored worklist changes, then navigates to the animal list.
 * Processing changes runs the injected user action and then recomputes the counts through Refresh.
 * Scan and tag-assignment handlers are attached in ViewAppearing and detached when the view goes
 * away.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Messages;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd.DataEntry;
using Xamarin.Essentials;
using Task = System.Threading.Tasks.Task;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    /// <summary>
    /// Reads the current dairy and user from the navigation service in the constructor, so both
    /// must be set before this view model is created; a null CurrentDairy or CurrentUser fails
    /// there with a null dereference.
    /// </summary>
    public class WorklistLandingViewModel : BaseViewModel<WorklistViewModel>
    {
        private readonly IBatchEntryService _batchEntryService;
        private readonly IWorklistService _worklistService;
        private readonly IHerdService _herdService;
        private readonly INetworkHelper _networkHelper;
        private readonly IBluetoothHelper _bluetoothHelper;
        private readonly IUserAction<WorklistLandingViewModel> _userAction;
        /// <summary>
        /// Backing fields for the bound properties below; each setter stores the value and raises
        /// PropertyChanged, without comparing it to the old value.
        /// </summary>
        private int _toBeProcessedCount;
        private bool _isBusy;
        private bool _hasChangesToBeProcessed;
        private string _processChangesLabel;
        private string _worklistProgressInfo;
        /// <summary>
        /// Fraction of counted animals that are closed; 0 when there are no animals.
        /// </summary>
        private float _worklistProgress;
        /// <summary>
        /// Fraction of counted animals that are closed or waiting to be processed; 0 when there are
        /// no animals.
        /// </summary>
        private float _worklistInQueue;
        private int _closedPlusToBeProcessedCount;

        public ulong DairyId { get; private set; }
        public ulong UserId { get; private set; }

        public Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist.VetlistHelper EventHelper { get; }
        
        public WorklistLandingViewModel(IMorpheusNavigationService navigationService,
            IHerdService herdService,
            IWorklistService worklistService,
            INetworkHelper networkHelper,
            IBluetoothHelper bluetoothHelper,
            IUserAction<WorklistLandingViewModel> userAction,
            IBatchEntryService batchEntryService,
            ISoundHelper soundHelper,
            IDairyService dairyService)
        {
            NavigationService = navigationService;
            // The same herd service instance is stored both as the base API client and in the
            // local field.
            APIClientService = _herdService = herdService;
            _worklistService = worklistService;
            _networkHelper = networkHelper;
            _bluetoothHelper = bluetoothHelper;
            SoundHelper = soundHelper;
            _userAction = userAction;
            DairyId = NavigationService.CurrentDairy.Model.Id;
            UserId = NavigationService.CurrentUser.User.Id;
            _batchEntryService = batchEntryService;
            // One VetlistHelper is built per view model and reused for every event change loaded
            // in SyncronizeEventChanges.
            EventHelper = new Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist.VetlistHelper(batchEntryService, dairyService, NavigationService, _herdService);

            SelectPenCommand = new MvxAsyncCommand<WorklistPenViewModel>(SelectPenCommandExecuteAsync);
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            ProcessChangesCommand = new MvxAsyncCommand(ProcessChangesCommandAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
        }

        public WorklistViewModel Worklist { get; private set; }

        public IMvxAsyncCommand<WorklistPenViewModel> SelectPenCommand
        {
            get;
        }

        public IMvxAsyncCommand ProcessChangesCommand
        {
            get;
        }

        public IMvxAsyncCommand BackCommand
        {
            get;
        }

        public MvxObservableCollection<WorklistPenViewModel> Pens { get; private set; }

        public bool HasWriteAccess => NavigationService.CurrentDairyWriteAccess;

        /// <summary>
        /// Setting this also derives HasChangesToBeProcessed and the button label, so it is the
        /// only value Refresh needs to set for them; a value of 0 clears HasChangesToBeProcessed,
        /// which makes ProcessChangesCommand return without doing anything.
        /// </summary>
        public int ToBeProcessedCount {
            get => _toBeProcessedCount;
            set
            {
                _toBeProcessedCount = value;
                RaisePropertyChanged(() => ToBeProcessedCount);
                HasChangesToBeProcessed = _toBeProcessedCount > 0;
                ProcessChangesLabel = String.Format(LocalizedResources.Worklist_Process_Changes, ToBeProcessedCount);
            }
        }
        public ICommand GoToHelpDocumentationCommand { get; }
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public bool HasChangesToBeProcessed
        {
            get => _hasChangesToBeProcessed;
            set
            {
                _hasChangesToBeProcessed = value;
                RaisePropertyChanged(() => HasChangesToBeProcessed);
            }
        }

        public string ProcessChangesLabel { 
            get => _processChangesLabel;
            set
            {
                _processChangesLabel = value;
                RaisePropertyChanged(() => ProcessChangesLabel);
            }
        }

        public string WorklistProgressInfo { 
            get => _worklistProgressInfo; 
            set { _worklistProgressInfo = value;
                RaisePropertyChanged(() => WorklistProgressInfo);
            } 
        }

        public override void Prepare(WorklistViewModel parameter)
        {
            Worklist = parameter;
            // Each pen is cast with as, so any pen that is not a WorklistPenViewModel becomes a
            // null entry in the collection.
            Pens = new MvxObservableCollection<WorklistPenViewModel>(Worklist.Pens.Select(x => x as WorklistPenViewModel).ToList());
        }

        public override async Task Initialize()
        {
			await base.Initialize();
            // Falls back to dairy id 0 when the navigation service or its dairy summary is null.
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Removing each handler before adding it keeps it attached once, even when
            // ViewAppearing runs again without a disappear in between.
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            NavigationService.RunFlowAfterTagAssignment += RunFlowAfterTagAssignment;
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            _bluetoothHelper.Scanned += OnScanReceivedAsync;

            IsBusy = false;

            // Pens refresh their own counts first, then the collection is rebuilt from the
            // worklist's pens, and only then does Refresh sum them, since the totals read from
            // Pens.
            Pens.ToList().ForEach(p => p.Refresh());
            Pens.ReplaceWith(Worklist.Pens.Select(x => x as WorklistPenViewModel).ToList());
            Refresh();
        }

        public override void ViewDisappearing()
        {
            // On iOS the handlers are detached as soon as the view starts to disappear;
            // ViewDisappeared detaches them again for every platform.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
                _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            }
            base.ViewDisappearing();
        }

        public override void ViewDisappeared()
        {
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            // The update is started on a background task and not awaited, so the view closes
            // without waiting for it.
            Task.Run(async () => await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0));
            base.ViewDisappeared();
        }

        private async Task SelectPenCommandExecuteAsync(WorklistPenViewModel pen)
        {
            NavigationService.FirebaseTracker.AddLog($"{nameof(WorklistLandingViewModel)} - Selected Pen - PenNumber: {pen.PenNumber}",
                Helpers.PriorityLevel.Trace,
                Tags.Trace);

            NavigationService.CurrentList = Worklist;
            NavigationService.AllPenMode = pen is Dranovex.Mobile.Application.ViewModels.Tasks.AllPensTodoLists;
            // The condition holds for Breeding, Dairy and Veterinary lists; other list types
            // navigate without synchronizing.
            if (!(Worklist.ListType != WorklistType.Breeding && Worklist.ListType != WorklistType.Dairy) || Worklist.ListType == WorklistType.Veterinary)
                SyncronizeEventChanges(pen);
            // Parallel.ForEach in SyncronizeEventChanges blocks until all changes are handled, so
            // the animal list opens with the rebuilt event changes already in place.
            await NavigationService.Navigation.Navigate<WorklistAnimalsViewModel, WorklistPenViewModel>(pen);
        }

        private void SyncronizeEventChanges(WorklistPenViewModel pen)
        {
            // Keeps changes that carry ChangeData and belong to this pen, or every such change
            // when AllPenMode is set.
            var changes = _worklistService.GetWorklistChanges(NavigationService.CurrentDairy.Model.Id, Worklist.Id).Where(x => x.ChangeData != null &&
                (x.PenNumber == pen.PenNumber || AllPenMode)).ToList();
            // Fetched once before the loop and only read by the parallel iterations.
            var events = _worklistService.GetEventChanges(NavigationService.CurrentDairySummary.Id, NavigationService.CurrentUser.User.Id, Worklist.Id);

            void action() { IsBusy = false; }

            using (var cts = new CancellationTokenSource())
            {
                // Changes are handled in parallel. Work on one cow is locked, so two changes for
                // the same cow take turns on that cow's EventChanges and Events lists.
                Parallel.ForEach(changes, change =>
                {
                    cts.Token.Register(action);
                    // Matches the change to an animal in the pen by DairyCowId; a change with no
                    // matching animal is skipped.
                    var cow = pen.Animals.FirstOrDefault(a => a.WorklistCow.DairyCowId == change.DairyCowId);

                    if (cow != null)
                    lock (cow)
                    {
                        // When the animal already holds events or event changes, its event changes
                        // are rebuilt from its stored events only; if it has event changes but no
                        // events, it ends with an empty list.
                        if ((cow.WorklistCow.Events?.Count > 0 || cow.EventChanges?.Count > 0))
                        {
                            cow.EventChanges.Clear();
                            if (cow.WorklistCow?.Events?.Count > 0)
                            {
                                // With null Events the comparison against a null count is false,
                                // so the loop does not run.
                                for (int i = 0; i < cow.WorklistCow?.Events?.Count; i++)
                                {
                                    cow.EventChanges.Add(EventHelper.LoadEventChange(cow.WorklistCow.Events[i], NavigationService, _herdService, _batchEntryService));
                                }
                            }
                        }
                        else if (change.ChangeStatus == ChangeStatus.Syncing || change.ChangeStatus == ChangeStatus.SynchronizeError)
                        {
                            if (cow != null)
                            {
                                // This branch is reached only when the animal had no events, so
                                // after the clear and AddRange its Events hold exactly the events
                                // built from this change, and each gets one event change.
                                _worklistService.ClearEventChanges(cow.WorklistCow.DairyCowId, cow.WorklistCow.DairyId, cow.WorklistCow.UserId);
                                // The list is built once, so the objects stored are the same
                                // objects added to the cow.
                                var eventChangeDataList = change.ChangeData.Events.Select(x => x.ToEventChangeData(NavigationService.CurrentDairy.Model.Id, cow.WorklistCow, Worklist.Id,EventHelper.EventsDefinitions)).ToList();
                                cow.WorklistCow.Events.AddRange(eventChangeDataList);
                                for (int i = 0; i < cow.WorklistCow?.Events?.Count; i++)
                                {
                                    cow.EventChanges.Add(EventHelper.LoadEventChange(cow.WorklistCow.Events[i], NavigationService, _herdService, _batchEntryService));
                                }
                                // The whole new list is saved in one call after the animal's
                                // in-memory lists are updated.
                                _worklistService.AddEventChanges(eventChangeDataList);
                            }

                        }
                        else
                        {
                            // Covers changes in any other status: each event in the change reuses
                            // a stored event with the same EventCode and DairyCowId, or else a new
                            // one is built and saved. For example, with events A and B in the
                            // change and only A stored for this cow, A is reused and B is created
                            // and saved through AddEventChange.
                            cow.EventChanges.Clear();

                            for (int j = 0; j < change.ChangeData.Events.Count; j++)
                            {
                                var @event = events.FirstOrDefault(e => e.EventCode == change.ChangeData.Events[j].EventCode && e.DairyCowId == change.ChangeData.Events[j].DairyCowId);
                                if (@event == null)
                                {
                                    var eventChange = change.ChangeData.Events[j].ToEventChangeData(NavigationService.CurrentDairy.Model.Id, cow.WorklistCow, Worklist.Id, EventHelper.EventsDefinitions);
                                    _worklistService.AddEventChange(eventChange);

                                    cow.EventChanges.Add(EventHelper.LoadEventChange(eventChange, NavigationService, _herdService, _batchEntryService));
                                    cow.WorklistCow.Events.Add(eventChange);
                                }
                                else
                                {
                                    cow.EventChanges.Add(EventHelper.LoadEventChange(@event, NavigationService, _herdService, _batchEntryService));
                                    cow.WorklistCow.Events.Add(@event);
                                }
                            }
                        }
                    }
                });
            }
        }

        private async Task ProcessChangesCommandAsync()
        {
            // Exits quietly when there are no queued changes, or when the action asks for
            // confirmation and the user declines.
            if (!HasChangesToBeProcessed)
                return;
            
            if (_userAction.RequiresConfirmation && !await _userAction.AskForConfirmation(this))
                return;

            // IsBusy covers the user action and the recount that follows; it is cleared only after
            // both finish.
            IsBusy = true;
            
            await _userAction.Execute(this);
            
            // Pens recount first so that Refresh sums their updated values.
            Pens.ToList().ForEach(p => p.Refresh());
            Refresh();
            NavigationService.FirebaseTracker.AddLog("WorklistLandingViewModel - Herdchanges Processed",
                Helpers.PriorityLevel.Trace,
                Tags.Trace);
            IsBusy = false;
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // Returns without opening the browser when the connection check fails.
            if (!_networkHelper.CheckConnection(true, false))
                return;

            // The help address comes from the active configuration settings and opens in the
            // system's preferred browser mode.
            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation), BrowserLaunchMode.SystemPreferred);
        }

        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Pens of type AllPensTodoLists are left out of this total and of every sum in Refresh;
        /// the total is recomputed on each read.
        /// </summary>
        public int TotalAnimals => Pens.Where(p => !(p is Dranovex.Mobile.Application.ViewModels.Tasks.AllPensTodoLists)).Sum(x => x.TotalItems);

        public int ClosedPlusToBeProcessedCount
        {
            get => _closedPlusToBeProcessedCount;
            set
            {
                _closedPlusToBeProcessedCount = value;
                RaisePropertyChanged(() => ClosedPlusToBeProcessedCount);
            }
        }

        public float WorklistProgress
        {
            get => _worklistProgress;
            set
            {
                _worklistProgress = value;
                RaisePropertyChanged(() => WorklistProgress);
            }
        }

        public float WorklistInQueue
        {
            get => _worklistInQueue;
            set
            {
                _worklistInQueue = value;
                RaisePropertyChanged(() => WorklistInQueue);
            }
        }

        private void Refresh()
        {
            // Example: two counted pens with CloseItems 3 and 2, ToBeProcessedAnimals 1 and 0, and
            // TotalItems 10 each give closed 5, ToBeProcessedCount 1, ClosedPlusToBeProcessedCount
            // 6, WorklistProgress 0.25, WorklistInQueue 0.3, and a progress text formatted with 6
            // and 20.
            var closedCount = Pens.Where(p => !(p is Dranovex.Mobile.Application.ViewModels.Tasks.AllPensTodoLists)).Sum(x => x.CloseItems);
            ToBeProcessedCount = Pens.Where(p => !(p is Dranovex.Mobile.Application.ViewModels.Tasks.AllPensTodoLists)).Sum(p => p.ToBeProcessedAnimals);
            // Must be set after ToBeProcessedCount, since it reads that property's new value.
            ClosedPlusToBeProcessedCount = closedCount + ToBeProcessedCount;
            WorklistProgress = TotalAnimals == 0 ? 0 : (float)closedCount / (float)TotalAnimals;
            WorklistInQueue = TotalAnimals == 0 ? 0 : (float)ClosedPlusToBeProcessedCount / (float)TotalAnimals;
            WorklistProgressInfo = String.Format(LocalizedResources.Worklist_Progress_Info, ClosedPlusToBeProcessedCount, TotalAnimals);
        }

        private async Task OnScanReceivedAsync(
            object sender,
            string electronicId)
        {
            // Opens the cow search, with this view model as its parameter, only when the tag
            // dialog returns true.
            if (await DisplayTagAssignationDialog(electronicId, _herdService))
                await NavigationService.Navigation.Navigate<CowSearchViewModel, object>(this);
        }

        private void RunFlowAfterTagAssignment(object sender, TagAssignationEvent e)
        {
            // Every tag-assignment event sets the cow card data source to the dairy; only
            // DefaultTabsFlow also opens the cow card.
            NavigationService.DataSourceCowcard = DataSourceType.FromDairy;

            if (e == TagAssignationEvent.DefaultTabsFlow)
                Task.Run(async () => await NavigationService.Navigation.Navigate<CowCardViewModel>());
        }
    }
}
