using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.ViewModels.Tasks.Filters
{
    public class FilterStatus : Filter
    {
        private readonly TaskStatusOptions _option;

        public FilterStatus(TaskStatusOptions option)
        {
            _option = option;
        }

        public override bool ApplyFilter(TaskItemViewModel task)
        {
            switch (_option)
            {
                case TaskStatusOptions.Planned:
                    // Planned matches ToBeProcessed and Done matches Closed; other statuses match
                    // neither option.
                    return task.TaskStatus == ActionStatus.ToDo;
                case TaskStatusOptions.Done:
                    return task.TaskStatus == ActionStatus.Completed;
                default:
                    // Any other option keeps every status.
                    return true;
            }
        }
    }
}
