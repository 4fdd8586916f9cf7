/*
 * Keeps tasks whose action status equals the status option fixed at construction. Each instance
 * filters by one status only.
 */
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

        /// <summary>
        /// A task whose status is neither Skipped nor Completed passes only when the option falls
        /// through to the default branch.
        /// </summary>
        public override bool ApplyFilter(TaskItemViewModel task)
        {
            switch (_option)
            {
                case TaskStatusOptions.Skipped:
                    // Skipped and Completed each match their own status only.
                    return task.TaskStatus == ActionStatus.Skipped;
                case TaskStatusOptions.Completed:
                    return task.TaskStatus == ActionStatus.Completed;
                default:
                    // Any other option keeps every status.
                    return true;
            }
        }
    }
}
