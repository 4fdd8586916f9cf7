/*
 * Shows one worklist's tasks grouped by pen, with overall progress and a status, and opens a pen's
 * task list when one is picked. Prepare builds one pen view model per pen group in the navigation
 * service's pen tasks, fills each with per-animal items and also appends those items to the shared
 * TodayTasks list. ViewAppearing then copies those pens into Pens, sorted, behind an all-pens
 * entry, and drops empty pens. Scan and tag-assignment handlers are attached while the view is
 * shown and detached when it goes. Progress and status are read from the current task's
 * TodayTasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    public class TaskLandingViewModel : BaseViewModel<TaskViewModel>
    {
        private readonly IHerdService _herdService;
        private readonly INetworkHelper _networkHelper;
        private readonly IBluetoothHelper _bluetoothHelper;
        private TaskViewModel _currentTask;
        /// <summary>
        /// Same grouping as NavigationService.PensTasks, keyed by pen number, captured in Prepare.
        /// </summary>
        private IEnumerable<IGrouping<int, ProtocolAction>> _taskAnimals;
        private float _doneTaskPercentage;
        private float _taskProgress;
        private WorklistStatusViewModel _tasksStatus;

        public TaskLandingViewModel(IMorpheusNavigationService navigationService, IHerdService herdService, INetworkHelper networkHelper, IBluetoothHelper bluetoothHelper, ISoundHelper soundHelper)
        {
            NavigationService = navigationService;
            // One service instance serves both as the base class's API client and as the herd
            // service passed to child view models.
            APIClientService = _herdService = herdService;
            _networkHelper = networkHelper;
            _bluetoothHelper = bluetoothHelper;
            SoundHelper = soundHelper;

            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SelectPenCommand = new MvxAsyncCommand<TaskPenViewModel>(SelectPenCommandExecuteAsync);
        }

        private async Task SelectPenCommandExecuteAsync(TaskPenViewModel pen)
        {
            NavigationService.FirebaseTracker.AddLog($"{nameof(TaskLandingViewModel)} - Selected Pen - PenNumber: {pen.PenNumber}", PriorityLevel.Trace, Tags.Trace);
            // The all-pens entry switches navigation into all-pen mode; any real pen switches it
            // off.
            NavigationService.AllPenMode = pen is AllPensOpenTasksViewModel;

            await NavigationService.Navigation.Navigate<TasksViewModel, TaskPenViewModel>(pen);
        }
        /// <summary>
        /// Filled with completed-or-skipped count and the total over real pens, e.g. 3 and 12.
        /// </summary>
        public string TaskProgressInfo => string.Format(LocalizedResources.Task_Progress_Info, DoneTasksCount, TotalTasks);

        public float DoneTaskPercentage
        {
            get
            {
                return _doneTaskPercentage;
            }
            set
            {
                _doneTaskPercentage = value;
                RaisePropertyChanged(() => DoneTaskPercentage);
            }
        }

        public float TaskProgress
        {
            get
            {
                return _taskProgress;
            }
            set
            {
                _taskProgress = value;
                RaisePropertyChanged(() => TaskProgress);
            }
        }

        public IMvxAsyncCommand<TaskPenViewModel> SelectPenCommand { get; }

        /// <summary>
        /// Must run before ViewAppearing, which reads the pens it puts into CurrentList.Pens and
        /// the items it adds to TodayTasks.
        /// </summary>
        public override void Prepare(TaskViewModel taskViewModel)
        {
            _currentTask = taskViewModel;
            _taskAnimals = NavigationService.PensTasks;

            // Both collections are replaced, so pens from an earlier Prepare are not kept.
            NavigationService.CurrentList.Pens = new MvxObservableCollection<PenViewModel>();
            Pens = new MvxObservableCollection<TaskPenViewModel>();

            foreach (var item in NavigationService.PensTasks)
            {
                // Any exception while building a pen leaves that pen out, but items already added
                // to TodayTasks stay there.
                try
                {
                    var pen = new TaskPenViewModel(NavigationService, _herdService)
                    {
                        WorklistId = _currentTask.Id,
                        PenNumber = item.Key,
                        WorklistTitle = _currentTask.Title,
                        TasksAnimals = item.ToList()
                    };
                    // Finds the first group with this pen's key in the captured grouping, normally
                    // the same group as item.
                    var animalsFromPen = _taskAnimals.First(x => x.Key == pen.PenNumber);
                    var animalsToAdd = new List<TaskItemViewModel>();
                    foreach (var pentask in animalsFromPen)
                    {
                        // Counts this animal's done or skipped tasks of the pen group.
                        var numDone = item.Where(x => x.DairyCowId == pentask.DairyCowId && (x.ActionStatus == ActionStatus.Completed || x.ActionStatus == ActionStatus.Skipped)).Count();
                        // Actions for cows not found in the loaded herd get no item.
                        var cowIndex = NavigationService.Herd.FirstOrDefault(c => c.Index.DairyCowId == pentask.DairyCowId);
                        if (cowIndex == null)
                            continue;
                        var animalTask = new TaskItemViewModel(NavigationService, _herdService, pentask, cowIndex)
                        {
                            TotalTodoByAnimal = item.Count(x => x.DairyCowId == pentask.DairyCowId) - numDone,
                            TotalDoneByAnimal = numDone
                        };

                        NavigationService.TodayTasks?.Add(animalTask);
                        animalsToAdd.Add(animalTask);
                    }
                    // Filled in one replace rather than by single adds.
                    pen.Tasks.ReplaceWith(animalsToAdd);
                    NavigationService.CurrentList.Pens.Add(pen);
                }
                catch (Exception)
                {
                }
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // TotalTasks is a float, so this divides as floats, e.g. 3 / 12 = 0.25; with no tasks
            // 0 / 0 gives NaN.
            DoneTaskPercentage = TaskProgress = DoneTasksCount / TotalTasks;
            foreach (var item in Pens)
                item.Refresh();
            RaisePropertyChanged(() => TaskProgressInfo);
            RaisePropertyChanged(() => TaskProgress);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Removing before adding keeps exactly one subscription when the view appears again
            // without disappearing.
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            NavigationService.RunFlowAfterTagAssignment += RunFlowAfterTagAssignment;
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            _bluetoothHelper.Scanned += OnScanReceivedAsync;
            RefreshPenCorrection();
        }

        public override void ViewDisappearing()
        {
            // On iOS the handlers are detached already while the view is disappearing; every
            // platform detaches them again in ViewDisappeared.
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

            // Started without waiting, with 0 as the id when there is no current dairy summary.
            System.Threading.Tasks.Task.Run(async () => { await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0); });

            base.ViewDisappeared();
        }

        public TaskViewModel Task => _currentTask;

        public MvxObservableCollection<TaskPenViewModel> Pens { get; private set; }

        public IMvxAsyncCommand BackCommand { get; }

        /// <summary>
        /// Counts from the current task's TodayTasks, not from the navigation service's list that
        /// Prepare fills.
        /// </summary>
        public int DoneTasksCount => Task.TodayTasks.Where(x => x.ActionStatus == ActionStatus.Skipped || x.ActionStatus == ActionStatus.Completed).ToList()?.Count ?? 0;

        /// <summary>
        /// Leaves out the all-pens entry, whose tasks repeat those of the real pens and would
        /// double the total.
        /// </summary>
        public float TotalTasks => Pens.Where(p => !(p is AllPensOpenTasksViewModel)).Sum(x => x.TotalItems);

        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        private void RunFlowAfterTagAssignment(object sender, TagAssignationEvent e)
        {
            // Only the default tabs flow reruns the scan handling, with the stored electronic id;
            // the returned task is not awaited.
            if (e == TagAssignationEvent.DefaultTabsFlow)
                OnScanReceivedAsync(null, NavigationService.ElectronicId);
        }

        private async Task OnScanReceivedAsync(object sender, string electronicId)
        {
            // The cow search opens only when the tag assignment dialog returns true.
            if (await DisplayTagAssignationDialog(electronicId, _herdService))
                await NavigationService.Navigation.Navigate<CowSearchViewModel, object>(this);
        }

        private void RefreshPenCorrection()
        {
            // Pens are sorted by pen number so the list reads in pen order after the all-pens
            // entry.
            var pens = NavigationService.CurrentList.Pens.Select(x => x as TaskPenViewModel).OrderBy(x => x.PenNumber).ToList();
            // The all-pens entry uses pen number 0 and holds every item in TodayTasks, so it
            // always sits first.
            pens.Insert(0, new AllPensOpenTasksViewModel(NavigationService, _herdService)
            {
                WorklistId = _currentTask.Id,
                PenNumber = 0,
                WorklistTitle = _currentTask.Title,
                TasksAnimals = NavigationService.TodayTasks.Select(x => x.ProtocolAction).ToList(),
                Tasks = new MvxObservableCollection<TaskItemViewModel>(NavigationService.TodayTasks)
            });
            Pens.ReplaceWith(pens);

            // Pens with no items are dropped, including the all-pens entry when TodayTasks is
            // empty.
            var listToRemove = Pens.Where(x => x.Tasks.Count == 0).ToList();
            Pens.RemoveItems(listToRemove);

            RaisePropertyChanged(() => Pens);
            RaisePropertyChanged(() => TaskProgressInfo);
            RaisePropertyChanged(() => TaskProgress);
            RefreshStatus();
        }

        private void RefreshStatus()
        {
            WorklistStatusViewModel.ListStatus listStatus = WorklistStatusViewModel.ListStatus.ToDo;

            if (DoneTasksCount == 0)
                listStatus = WorklistStatusViewModel.ListStatus.ToDo;
            else if (DoneTasksCount > 0 && DoneTasksCount < Task.TodayTasks.Count)
                listStatus = WorklistStatusViewModel.ListStatus.InProgress;
            else if (DoneTasksCount == Task.TodayTasks.Count)
                listStatus = WorklistStatusViewModel.ListStatus.Processed;

            TasksStatus = new WorklistStatusViewModel(listStatus);
        }

        public WorklistStatusViewModel TasksStatus
        {
            get { return _tasksStatus; }
            set { _tasksStatus = value; RaisePropertyChanged(() => TasksStatus); }
        }
    }
}
