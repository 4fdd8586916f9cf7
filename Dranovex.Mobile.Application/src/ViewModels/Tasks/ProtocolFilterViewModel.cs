/*
 * Screen for choosing a protocol plan to filter tasks by. On initialization it builds the list of
 * distinct plans found on the tasks of the current tab. Picking a plan, or "all" (null), stores
 * the choice in the current tab's temporary selection and in the shared
 * TaskFilterViewModelInstance, then closes the screen. The clear command instead flags
 * IsClearFilters on that shared instance and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Messages;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    public class ProtocolFilterViewModel : BaseViewModel
    {
        /// <summary>
        /// Dairy id used when no current dairy summary is available.
        /// </summary>
        private const int DefaultDairyId = 0;
        private readonly IHerdService _herdService;
        private readonly IWorklistService _worklistService;
        
        private Domain.Services.Interfaces.IProtocolService _protocolService;

        public IMvxAsyncCommand BackCommand { get; }
        public IMvxAsyncCommand SelectAllProtocolsCommand { get; }
        public IMvxAsyncCommand<ProtocolPlan> SelectProtocolPlanCommand { get; }
        public MorpheusObservableCollection<ProtocolPlan> ProtocolPlans { get; set; }
        public ICommand ClearFiltersCommand { get; }

        public string Title { get; set; }
        public ProtocolFilterViewModel(IMorpheusNavigationService navigationService, IHerdService herdService, 
            Helpers.ISoundHelper soundHelper, Helpers.IBluetoothHelper bluetoothHelper, IProtocolService protocolService, IWorklistService worklistService)
        {
            NavigationService = navigationService;
            APIClientService = _herdService = herdService;
            SoundHelper = soundHelper;
            _protocolService = protocolService;

            _worklistService = worklistService;
            ProtocolPlans = new MorpheusObservableCollection<ProtocolPlan>();
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SelectAllProtocolsCommand = new MvxAsyncCommand(SelectAllProtocolsCommandExecuteAsync);
            SelectProtocolPlanCommand = new MvxAsyncCommand<ProtocolPlan>(SelectProtocolPlanCommandExecute);
            ClearFiltersCommand = new MvxCommand(ClearFiltersCommandExecute);
            Title = LocalizedResources.Protocol_Filters_Title;
        }

        private async Task SelectProtocolPlanCommandExecute(ProtocolPlan protocolPlan)
        {
            switch (NavigationService.CurrentTaskTab)
            {
                case TaskTabs.Todo:
                    NavigationService.TmpTodoTaskProtocolFilterSelection = protocolPlan;
                    break;
                case TaskTabs.Done:
                    NavigationService.TmpDoneTaskProtocolFilterSelection = protocolPlan;
                    break;
            }
            NavigationService.TaskFilterViewModelInstance.SelectedProtocol = protocolPlan;

            await BackCommandExecuteAsync();
        }

        private void LoadList()
        {
            this.RunSafe(() =>
            {
                // With no current dairy the plans are loaded for id 0.
                return _worklistService.LoadProtocolPlans((ulong)(NavigationService?.CurrentDairySummary?.Id ?? 0));
                });
        }

        private void ClearFiltersCommandExecute()
        {
            NavigationService.TaskFilterViewModelInstance.IsClearFilters = true;
            // The close runs on the thread pool and is not awaited, so the command returns at
            // once.
            _ = Task.Run(async () => await NavigationService.Navigation.Close(this));
        }

        public async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        public async Task SelectAllProtocolsCommandExecuteAsync()
        {
            switch (NavigationService.CurrentTaskTab)
            {
                case TaskTabs.Todo:
                    NavigationService.TmpTodoTaskProtocolFilterSelection = null;
                    break;
                case TaskTabs.Done:
                    NavigationService.TmpDoneTaskProtocolFilterSelection = null;
                    break;
            }
            NavigationService.TaskFilterViewModelInstance.SelectedProtocol = null;
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Order of steps: base setup, plan load, then scannable and assignable items for the
        /// current dairy. Only after these is the visible list built. If building fails, the error
        /// is only logged and ProtocolPlans keeps its earlier contents.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            LoadList();
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? DefaultDairyId);
            try
            {
                ProtocolPlansOnTasks();
            }
            catch (Exception ex)
            {
				NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }

        private void ProtocolPlansOnTasks()
        {
            var tasks = new List<TaskItemViewModel>();
            switch (NavigationService.CurrentTaskTab)
            {
                case TaskTabs.Todo:
                    tasks = NavigationService.TodoTasks();
                    break;
                case TaskTabs.Done:
                    tasks = NavigationService.DoneTasks();
                    break;
            }

            // Tasks without a protocol number are dropped. The rest are made unique by number,
            // keeping the first task's name and plan id, then sorted. Example: numbers 7, 3, 7
            // give plans 3 and 7.
            var protocolPlans = tasks.Where(task => task.ProtocolAction.ProtocolNumber != null).Select(task => new ProtocolPlan
            {
                ProtocolName = task.ProtocolAction.ProtocolName,
                ProtocolNumber = (ulong)task.ProtocolAction.ProtocolNumber,
                ProtocolPlanId = task.ProtocolAction.ProtocolPlanId
            })
            .GroupBy(o => o.ProtocolNumber)
            .Select(o => o.FirstOrDefault())
            .OrderBy(o => o.ProtocolNumber)
            .ToList();
            // Replaces the whole collection at once, so earlier entries do not remain.
            ProtocolPlans.ReplaceWith(protocolPlans);
        }
    }
}
