/*
 * Shows one pen's protocol tasks, or every pen's, as a to-do list and a done list. Both lists are
 * collections held by the navigation service and shared with other screens. Each refresh runs
 * ApplyTaskFilters, then the search text, then RefreshGroups, which recounts each animal's tasks
 * and rebuilds the grid's first cells. Prepare must run first: it registers this view model as the
 * current task list, resets the tab to to-do and copies Pen.Tasks into CurrentTasks. Rows are
 * selected by tap or by RFID scan, and marking or undoing a task moves it between the lists
 * locally before the new status is sent. Scanning an animal whose open tasks sit in another pen
 * opens the pen correction screen, and its result is applied when this view appears again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Helpers.Tasks;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using IdentificationType = Dranovex.Mobile.Data.Entities.IdentificationType;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    /// <summary>
    /// Today's protocol tasks of one pen (or of all pens), split in to-do and done through the
    /// navigation service's filtered lists, which the task filters narrow.
    /// </summary>
    public class TasksViewModel : BaseViewModel<TaskPenViewModel>
    {
        private readonly IHerdService _herdService;
        private readonly IProtocolService _protocolService;
        private readonly WorklistSoundHelper _worklistSoundHelper;
        private readonly FilterHelper _filterHelper;
        private readonly ScanWorklistHelper _scanWorklistHelper;
        private readonly IBluetoothHelper _bluetoothHelper;
        private readonly IBatchEntryService _batchEntryService;
        private TaskItemViewModel _selectedTask;
        private string _searchText;
        private bool _switchChecked;
        /// <summary>
        /// Set when the pen correction screen opens and cleared in ApplyPenCorrectionAsync; while
        /// it is non-null, a correction is waiting to be applied on return.
        /// </summary>
        private PenCorrectionCow _penCorrectionCow;
        /// <summary>
        /// The scanned animal's open tasks from other pens, kept alongside _penCorrectionCow until
        /// the correction is applied.
        /// </summary>
        private List<TaskItemViewModel> _penCorrectionTasks;

        public TasksViewModel(IMorpheusNavigationService navigationService, IHerdService herdService, IProtocolService protocolService,
            IUserAction<TaskItemViewModel> undoDoneAction, WorklistSoundHelper worklistSoundHelper, FilterHelper filterHelper,
            ScanWorklistHelper scanWorklistHelper, IBluetoothHelper bluetoothHelper, IBatchEntryService batchEntryService)
        {
            NavigationService = navigationService;
            // The herd service is both the base APIClientService and the source of cow and pen
            // lookups for the pen correction.
            APIClientService = _herdService = herdService;
            _protocolService = protocolService;
            _worklistSoundHelper = worklistSoundHelper;
            _filterHelper = filterHelper;
            _scanWorklistHelper = scanWorklistHelper;
            _bluetoothHelper = bluetoothHelper;
            _batchEntryService = batchEntryService;
            ToDoTasksFirst = new MvxObservableCollection<TaskItemViewModel>();

            BackCommand = new MvxAsyncCommand(() => NavigationService.Navigation.Close(this));
            SelectTaskCommand = new MvxCommand<TaskItemViewModel>(SelectTaskCommandExecute);
            // Both mark commands act on SelectedTask and take no command argument.
            MarkTaskAsCompletedCommand = new MvxAsyncCommand(() => MarkSelectedTaskAsync(ActionStatus.Completed));
            MarkTaskAsSkippedCommand = new MvxAsyncCommand(() => MarkSelectedTaskAsync(ActionStatus.Skipped));
            UndoCommand = new MvxAsyncCommand(UndoCommandExecuteAsync);
            FilterCommand = new MvxAsyncCommand(() => NavigationService.Navigation.Navigate<TaskFilterViewModel>());
            GoToGridViewCommand = new MvxCommand(GoToGridView);
            GoToListViewCommand = new MvxCommand(GoToListView);
            ToggleRfidCommand = new MvxAsyncCommand(ToggleRfidCommandExecuteAsync);

            // Read-only users get no undo, so the done list offers no swipe.
            if (HasWriteAccess)
            {
                UndoDoneAction = undoDoneAction;
                // When HasWriteAccess is false, UndoDoneAction stays null, which
                // UndoCommandExecuteAsync checks before doing anything.
                UndoDoneAction.PostExecuteArgs = new MvxAsyncCommand<TaskItemViewModel>(OnTaskUndoneAsync);
            }
        }

        /// <summary>
        /// SelectItemEvent and RefreshItem are raised after every SelectTask and UnSelectItemEvent
        /// after every UnselectTask; the grid and list events follow a change of view option.
        /// </summary>
        public event EventHandler SelectItemEvent;
        public event EventHandler UnSelectItemEvent;
        public event EventHandler RefreshItem;
        public event EventHandler GoToGridViewEvent;
        public event EventHandler GoToListViewEvent;

        public IMvxAsyncCommand BackCommand { get; }
        public IMvxCommand<TaskItemViewModel> SelectTaskCommand { get; }
        public IMvxAsyncCommand MarkTaskAsCompletedCommand { get; }
        public IMvxAsyncCommand MarkTaskAsSkippedCommand { get; }
        public IMvxAsyncCommand UndoCommand { get; }
        public IMvxAsyncCommand FilterCommand { get; }
        public IMvxCommand GoToGridViewCommand { get; }
        public IMvxCommand GoToListViewCommand { get; }
        public IMvxAsyncCommand ToggleRfidCommand { get; }

        public IUserAction<TaskItemViewModel> UndoDoneAction { get; }

        public TaskPenViewModel Pen { get; private set; }

        /// <summary>
        /// Null until Prepare sets Pen.
        /// </summary>
        public string Title => Pen?.PenNumberTitle;

        /// <summary>
        /// Edits here change the same collection that other screens read through the navigation
        /// service.
        /// </summary>
        public MvxObservableCollection<TaskItemViewModel> ToDoTasks => NavigationService.TodoFilteredTask;

        public MvxObservableCollection<TaskItemViewModel> DoneTasks => NavigationService.DoneFilteredTask;

        /// <summary>
        /// The grid shows one cell per animal: its first open task.
        /// </summary>
        public MvxObservableCollection<TaskItemViewModel> ToDoTasksFirst { get; }

        public TaskItemViewModel SelectedTask
        {
            get => _selectedTask;
            private set
            {
                _selectedTask = value;
                RaisePropertyChanged(() => SelectedTask);
            }
        }

        public TaskItemViewModel FirstInGroupSelected { get; private set; }

        /// <summary>
        /// Set only by a tap while the grid is shown on the to-do tab; cleared by UnselectTask and
        /// by either view switch.
        /// </summary>
        public bool IsGridTapped { get; private set; }

        public ListViewOptions CurrentOpenTaskListViewOption
        {
            // Kept in the navigation service, so the choice outlives this view model.
            get => NavigationService.CurrentOpenTaskListViewOption;
            set
            {
                NavigationService.CurrentOpenTaskListViewOption = value;
                RaisePropertyChanged(() => CurrentOpenTaskListViewOption);
            }
        }

        public TaskTabs CurrentTaskTab
        {
            get => NavigationService.CurrentTaskTab;
            set
            {
                NavigationService.CurrentTaskTab = value;
                // Any assignment clears the selection, even one that sets the tab it already has.
                UnselectTask();
                RaisePropertyChanged(() => CurrentTaskTab);
            }
        }

        /// <summary>
        /// Narrows both lists to the animals whose selected identifier matches; blank shows all.
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                RaisePropertyChanged(() => SearchText);
                // Each change reruns the full refresh, so every keystroke refilters both lists.
                RefreshLists();
            }
        }

        /// <summary>
        /// Mirrors whether the scanner is connected; ToggleRfidCommandExecuteAsync reads it as the
        /// requested state.
        /// </summary>
        public bool SwitchChecked
        {
            get => _switchChecked;
            set
            {
                _switchChecked = value;
                RaisePropertyChanged(() => SwitchChecked);
            }
        }

        public override void Prepare(TaskPenViewModel parameter)
        {
            // Pen must be non-null here, because Pen.Tasks is read below.
            Pen = parameter;
            NavigationService.CurrentTaskList = this;
            NavigationService.CurrentTaskTab = TaskTabs.Todo;
            NavigationService.CurrentTasks.ReplaceWith(Pen.Tasks);
            RefreshLists();
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            NavigationService.CurrentPage = typeof(TasksViewModel);
            NavigationService.CurrentTaskList = this;
            // Handlers are removed before being added, so repeated appearances never subscribe
            // twice.
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            _bluetoothHelper.DeviceStatusChanged -= OnDeviceStatusChanged;
            if (HasWriteAccess)
            {
                _bluetoothHelper.Scanned += OnScanReceivedAsync;
                _bluetoothHelper.DeviceStatusChanged += OnDeviceStatusChanged;
            }
            // Resynced on every appearance, because the connection may have changed while the
            // screen was hidden.
            SwitchChecked = _bluetoothHelper.IsConnected;

            // The filter screen, the cow card and the pen correction dialog change the lists while
            // this screen is hidden; they are rebuilt from this pen's tasks on return.
            if (_penCorrectionCow != null && Pen.IsModified)
                await ApplyPenCorrectionAsync();
            else
                RefreshLists();
        }

        public override void ViewDisappeared()
        {
            // Unsubscribing on hide keeps scans made on a screen on top of this one from selecting
            // rows here.
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            _bluetoothHelper.DeviceStatusChanged -= OnDeviceStatusChanged;
            base.ViewDisappeared();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Only a reference that still points here is cleared, since a newer task list may have
            // replaced it through Prepare or ViewAppearing.
            if (NavigationService.CurrentTaskList == this)
                NavigationService.CurrentTaskList = null;
            base.ViewDestroy(viewFinishing);
        }

        public void GoToListView()
        {
            IsGridTapped = false;
            CurrentOpenTaskListViewOption = ListViewOptions.ListView;
            GoToListViewEvent?.Invoke(this, EventArgs.Empty);
        }

        public void GoToGridView()
        {
            IsGridTapped = false;
            CurrentOpenTaskListViewOption = ListViewOptions.GridView;
            GoToGridViewEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called by a cow card task whose status changed while this list is open, before it is
        /// moved between the to-do and done lists: the animal's counts follow the new status.
        /// </summary>
        public async Task PenCorrectionOnUndoActionAsync(CowTaskItemViewModel task)
        {
            // The card passes its own CowTaskItemViewModel, so the row is matched by TaskId; a
            // task that is not in this pen is ignored.
            var row = NavigationService.CurrentTasks.FirstOrDefault(t => t.ProtocolAction.TaskId == task.ProtocolAction.TaskId);
            if (row == null)
                return;
            if (row == SelectedTask)
                UnselectTask();
            // Counts are recalculated before the row raises its properties, so it redraws with the
            // new numbers.
            RefreshGroups();
            await row.RaiseAllPropertiesChanged();
        }

        private static bool IsToDo(TaskItemViewModel task) => task.TaskStatus == ActionStatus.ToDo;

        private void RefreshLists()
        {
            ApplyTaskFilters();
            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                // The search narrows whatever the lists hold after ApplyTaskFilters, so clearing
                // or shortening the text brings rows back only because the filters have just
                // refilled them.
                ToDoTasks.ReplaceWith(_filterHelper.ApplyTaskFiltering(SearchText, GetCurrentIdentifierSelected, GetCurrentIdentifierByDefault, ToDoTasks.ToList()));
                DoneTasks.ReplaceWith(_filterHelper.ApplyTaskFiltering(SearchText, GetCurrentIdentifierSelected, GetCurrentIdentifierByDefault, DoneTasks.ToList()));
            }
            // A selected row that the filters or search now hide is unselected, so the mark and
            // undo commands cannot act on a task that is no longer visible.
            if (SelectedTask != null && !ToDoTasks.Contains(SelectedTask) && !DoneTasks.Contains(SelectedTask))
                UnselectTask();
            RefreshGroups();
        }

        /// <summary>
        /// Counts each animal's open and finished tasks of this pen, and marks the first open task
        /// of every animal, which the grid shows.
        /// </summary>
        private void RefreshGroups()
        {
            foreach (var cowTasks in NavigationService.CurrentTasks.GroupBy(t => t.DairyCowId))
            {
                var todo = cowTasks.Count(IsToDo);
                var done = cowTasks.Count(t => t.TaskStatus == ActionStatus.Completed || t.TaskStatus == ActionStatus.Skipped);
                foreach (var task in cowTasks)
                {
                    task.TotalTodoByAnimal = todo;
                    task.TotalDoneByAnimal = done;
                }
            }
            var cows = new HashSet<ulong>();
            // HashSet.Add returns true only the first time an id is seen, so only the first to-do
            // row of each cow, in list order, is flagged; rows for cows 5, 8, 5 get true, true,
            // false.
            foreach (var task in ToDoTasks)
                task.IsFirstInGroup = cows.Add(task.DairyCowId);
            foreach (var task in DoneTasks)
                task.IsFirstInGroup = false;
            ToDoTasksFirst.ReplaceWith(ToDoTasks.Where(t => t.IsFirstInGroup).ToList());
            if (SelectedTask != null)
                FirstInGroupSelected = ToDoTasksFirst.FirstOrDefault(t => t.DairyCowId == SelectedTask.DairyCowId);
            Pen?.Refresh();
            // Raised even though the collections are the same objects, so bindings read them
            // again.
            RaisePropertyChanged(() => ToDoTasks);
            RaisePropertyChanged(() => DoneTasks);
        }

        private void SelectTaskCommandExecute(TaskItemViewModel task)
        {
            // A second tap on the selected row clears the selection.
            if (task == null || task == SelectedTask)
            {
                UnselectTask();
                return;
            }
            // A tap records Tap as the identification type, and MarkSelectedTaskAsync later stores
            // it on the action.
            NavigationService.IdentificationType = IdentificationType.Tap;
            IsGridTapped = CurrentOpenTaskListViewOption == ListViewOptions.GridView && CurrentTaskTab == TaskTabs.Todo;
            SelectTask(task, TaskItemViewModel.StatusTaskRow.Selected);
        }

        private void SelectTask(TaskItemViewModel task, TaskItemViewModel.StatusTaskRow statusRow)
        {
            // Reselecting the same task keeps its flags and only updates its StatusRow.
            if (SelectedTask != null && SelectedTask != task)
            {
                SelectedTask.IsSelected = false;
                SelectedTask.StatusRow = TaskItemViewModel.StatusTaskRow.None;
            }
            // The animal's other open rows are highlighted with the selected one.
            foreach (var other in ToDoTasks)
                other.IsNotFirstInGroupSelected = other != task && other.DairyCowId == task.DairyCowId;
            // IsNotFirstInGroupSelected is set only on to-do rows; done rows keep whatever they
            // had.
            task.IsSelected = true;
            task.StatusRow = statusRow;
            SelectedTask = task;
            FirstInGroupSelected = ToDoTasksFirst.FirstOrDefault(t => t.DairyCowId == task.DairyCowId);
            SelectItemEvent?.Invoke(this, EventArgs.Empty);
            RefreshItem?.Invoke(this, EventArgs.Empty);
        }

        private void UnselectTask()
        {
            if (SelectedTask != null)
            {
                SelectedTask.IsSelected = false;
                SelectedTask.StatusRow = TaskItemViewModel.StatusTaskRow.None;
            }
            foreach (var task in ToDoTasks)
                task.IsNotFirstInGroupSelected = false;
            // Both selection pointers are cleared together, so they never disagree.
            SelectedTask = FirstInGroupSelected = null;
            IsGridTapped = false;
            UnSelectItemEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Moves the selected open task to done (when the done filter lets it through) and sends
        /// its new status to the backend.
        /// </summary>
        private async Task MarkSelectedTaskAsync(ActionStatus status)
        {
            var task = SelectedTask;
            // Without a selection, with read-only access, on a task that is already done, or when
            // skipping a required task, the command silently does nothing.
            if (task == null || !HasWriteAccess || !IsToDo(task) || (status == ActionStatus.Skipped && task.IsRequired))
                return;

            task.ProtocolAction.ActionStatus = status;
            // The identification type is whatever the last tap or scan set; a scan followed by a
            // press of the mark button records Scan.
            task.ProtocolAction.IdentificationType = NavigationService.IdentificationType;
            task.ProtocolAction.UserId = NavigationService.CurrentUser.User.Id;
            UnselectTask();
            ToDoTasks.Remove(task);
            // A null done filter lets everything in. A task the filter rejects leaves both lists
            // but stays in CurrentTasks, so it is still counted as done.
            if (NavigationService.OpenTaskFilterDone == null || NavigationService.OpenTaskFilterDone.ApplyFilter(task))
                DoneTasks.Insert(0, task);
            // If the removed task was its animal's first open row, the animal's next open row now
            // becomes its grid cell.
            RefreshGroups();
            await task.RaiseAllPropertiesChanged();

            NavigationService.FirebaseTracker.AddLog($"{nameof(TasksViewModel)} - Task {status} - TaskId: {task.ProtocolAction.TaskId} - CowNumber: {task.CowNumber}", PriorityLevel.Trace, Tags.Trace);
            // The lists were already changed above, and nothing here reverses them whatever this
            // call does.
            await RunSafe(() => _protocolService.UpdateProtocolActionAsync(task.ProtocolAction));
            // Started on a pool thread and not awaited, so the method does not wait for playback.
            _ = Task.Run(() => _worklistSoundHelper.PlayTaskSound(NavigationService.CurrentDairySummary.Id, status, task.TaskNameOriginal));
        }

        private async Task UndoCommandExecuteAsync()
        {
            var task = SelectedTask;
            // Only a finished task that the action accepts can be undone.
            if (UndoDoneAction == null || task == null || IsToDo(task) || !UndoDoneAction.CanExecute(task))
                return;
            // Confirmation is asked only when the action requires it; declining leaves the task
            // done.
            if (!UndoDoneAction.RequiresConfirmation || await UndoDoneAction.AskForConfirmation(task))
                await UndoDoneAction.Execute(task);
        }

        /// <summary>
        /// Runs after TaskUndoDoneAction reopened the task and put it back in the to-do list.
        /// </summary>
        private async Task OnTaskUndoneAsync(TaskItemViewModel task)
        {
            if (task == SelectedTask)
                UnselectTask();
            // The task is dropped from done, and the to-do list is re-sorted by OrderTasks, so the
            // reopened task returns to its ordered place.
            DoneTasks.Remove(task);
            ToDoTasks.ReplaceWith(OrderTasks(ToDoTasks.ToList()));
            RefreshGroups();
            await task.RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Selects the scanned animal's first open task of this pen and plays its task sounds. An
        /// animal whose open tasks belong to another pen gets the wrong-pen sound and the pen
        /// correction dialog.
        /// </summary>
        private async Task OnScanReceivedAsync(object sender, string electronicId)
        {
            // Set even when the scan matches nothing.
            NavigationService.IdentificationType = IdentificationType.Scan;
            // Matches of TrimPattern are removed before comparing. A null id becomes empty and
            // then matches no task, because tasks without an ElectronicId are excluded.
            var scannedEid = Regex.Replace(electronicId ?? string.Empty, TrimPattern, string.Empty);
            // Today's tasks of every pen are searched, so a scan can tell a wrong pen apart from
            // an unknown tag.
            var cowTasks = NavigationService.TodayTasks
                .Where(t => IsToDo(t) && !string.IsNullOrEmpty(t.ElectronicId) && t.ElectronicId == scannedEid).ToList();
            if (!cowTasks.Any())
            {
                _worklistSoundHelper.PlayNoMatchFoundForRFIDSound();
                return;
            }

            // The animal's open tasks that belong to this pen.
            var penTasks = cowTasks.Where(t => NavigationService.CurrentTasks.Contains(t)).ToList();
            if (!penTasks.Any())
            {
                _worklistSoundHelper.PlayWrongPenSound();
                await ShowPenCorrectionDialogAsync(cowTasks);
                return;
            }

            if (CurrentTaskTab != TaskTabs.Todo)
                CurrentTaskTab = TaskTabs.Todo;
            // The animal's first row in to-do list order that is still visible.
            var task = ToDoTasks.FirstOrDefault(penTasks.Contains);
            if (task == null)
            {
                // The animal's tasks are hidden by the filters or the search.
                _worklistSoundHelper.PlayBuzzSound();
                return;
            }
            SelectTask(task, TaskItemViewModel.StatusTaskRow.Scanned);
            // Sounds are played for all of the animal's tasks in this pen, including any the
            // filters hide.
            await _worklistSoundHelper.PlayTaskSounds(NavigationService.CurrentDairySummary.Id, penTasks);
        }

        private async Task ShowPenCorrectionDialogAsync(List<TaskItemViewModel> cowTasks)
        {
            // cowTasks is never empty here, because the empty case returned earlier; if no cow is
            // fetched, no dialog opens.
            var cow = await RunSafe(() => _herdService.FetchCowAsync(NavigationService.CurrentDairySummary.Id, cowTasks[0].DairyCowId));
            if (cow == null)
                return;
            _penCorrectionTasks = cowTasks;
            _penCorrectionCow = new PenCorrectionCow
            {
                Id = Guid.NewGuid(),
                Cow = cow,
                DisplayIdentityNumber = GetIdentifyValue(cowTasks[0].CowIndex),
                PenNumber = Pen.PenNumber,
                PenId = Pen.PenId ?? _herdService.GetPen(Pen.PenNumber)?.Id ?? 0,
                CurrentPenNumber = cowTasks[0].PenNumber,
                DateEntered = DateTimeOffset.UtcNow,
                Mode = PenCorrectionMode.OpenTasks
            };
            // The dialog records the choice on this pen and sets IsModified.
            Pen.IsModified = false;
            // On return, ViewAppearing sees _penCorrectionCow and the IsModified flag the dialog
            // set.
            await NavigationService.Navigation.Navigate<PenCorrectionViewModel, PenCorrectionCow>(_penCorrectionCow);
        }

        /// <summary>
        /// Move sends the animal to this pen and its tasks with it; Stay works its tasks here and
        /// leaves it in its pen; MoveNone leaves everything as it was.
        /// </summary>
        private async Task ApplyPenCorrectionAsync()
        {
            var penCorrectionCow = _penCorrectionCow;
            var cowTasks = _penCorrectionTasks;
            // Pending state is cleared first, so a later appearance cannot apply the same
            // correction twice.
            _penCorrectionCow = null;
            _penCorrectionTasks = null;
            Pen.IsModified = false;

            // Stay only adds the tasks to CurrentTasks; Move also queues the correction, takes the
            // tasks out of the other pens and points their actions at this pen.
            if (Pen.PenCorrection != PenCorrectionOption.MoveNone)
            {
                if (Pen.PenCorrection == PenCorrectionOption.Move)
                {
                    await RunSafe(() => _batchEntryService.QueuePenCorrectionAsync(penCorrectionCow));
                    // Removed from every other pen's list except the all-pens entry.
                    foreach (var pen in NavigationService.CurrentList.Pens.OfType<TaskPenViewModel>().Where(p => p != Pen && !(p is AllPensOpenTasksViewModel)))
                        pen.Tasks.RemoveItems(cowTasks);
                    foreach (var task in cowTasks)
                    {
                        task.ProtocolAction.PenNumber = Pen.PenNumber;
                        // Uses the PenId worked out when the dialog opened.
                        task.ProtocolAction.PenId = penCorrectionCow.PenId;
                        Pen.Tasks.Add(task);
                    }
                }
                // Both Move and Stay add the tasks here, which lets RefreshLists show them in this
                // pen.
                NavigationService.CurrentTasks.AddRange(cowTasks);
            }
            RefreshLists();

            // The animal's first visible row is selected as after a scan; if none is visible,
            // nothing is selected and no sound plays.
            var first = ToDoTasks.FirstOrDefault(cowTasks.Contains);
            if (first != null)
            {
                SelectTask(first, TaskItemViewModel.StatusTaskRow.Scanned);
                await _worklistSoundHelper.PlayTaskSounds(NavigationService.CurrentDairySummary.Id, cowTasks);
            }
        }

        private async Task ToggleRfidCommandExecuteAsync()
        {
            if (!await _scanWorklistHelper.ToggleRfidStateChanged(SwitchChecked))
                SwitchChecked = false;
        }

        private void OnDeviceStatusChanged(object sender, BluetoothEventArgs e)
        {
            // Keeps the switch in step with connections that change outside the toggle.
            SwitchChecked = _bluetoothHelper.IsConnected;
            _scanWorklistHelper.OnScannerStatusChanged();
        }
    }
}
