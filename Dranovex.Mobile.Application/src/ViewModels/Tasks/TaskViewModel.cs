using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    public class TaskViewModel : ListViewModel
    {
        public List<ProtocolAction> TodayTasks { get; set; }

        public TaskViewModel(HerdOpenWorklist openWorklist,
            IMorpheusNavigationService navigationService,
            IHerdService herdService,
            IDairyService dairyService) : base(openWorklist, navigationService, herdService, dairyService)
        {
            StatusDoneAnimals = openWorklist.ClosedChangeCount + openWorklist.DeliveredChangeCount;
            StatusTotalAnimals = openWorklist.TodoCount;
            ClosedPlusToBeProcessed = openWorklist.OpenChangeCount + openWorklist.ClosedChangeCount + openWorklist.DeliveredChangeCount;
            // Runs after the counters are set, because the status is computed from them.
            SetStatus();
        }

        public override string Title => LocalizedResources.Open_Task_Label;

        public override string ProgressLabel => $"{ClosedPlusToBeProcessed}/{StatusTotalAnimals} {LocalizedResources.Worklists_Task}";

        public override void SetPens()
        {
            NavigationService.TodayTasks.Clear();
            // TodayTasks must be set before this call. GroupBy is deferred, so the groups reflect
            // the list's contents at the time it is enumerated.
            NavigationService.PensTasks = TodayTasks.GroupBy(x => x.PenNumber);
        }

        public override void SetStatus()
        {
            var listStatus = WorklistStatusViewModel.ListStatus.ToDo;
            if (ClosedPlusToBeProcessed == 0)
                listStatus = WorklistStatusViewModel.ListStatus.ToDo;
            else if (ClosedPlusToBeProcessed == StatusTotalAnimals)
                listStatus = WorklistStatusViewModel.ListStatus.Processed;
            else if (ClosedPlusToBeProcessed > 0)
                listStatus = WorklistStatusViewModel.ListStatus.InProgress;

            var status = new WorklistStatusViewModel(listStatus);

            Status = status;
        }
    }
}
