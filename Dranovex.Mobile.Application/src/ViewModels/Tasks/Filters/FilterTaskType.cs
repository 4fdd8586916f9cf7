/*
 * Narrows tasks to one category chosen by a TaskTypeOptions value. TimedAI and Treatment each
 * match their own action type, and Other matches the rest.
 */
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.ViewModels.Tasks.Filters
{
    public class FilterTaskType : Filter
    {
        private readonly TaskTypeOptions _option;

        public FilterTaskType(TaskTypeOptions option)
        {
            _option = option;
        }

        public override bool ApplyFilter(TaskItemViewModel task)
        {
            switch (_option)
            {
                case TaskTypeOptions.TimedAI:
                    return task.ActionType == AnimalTaskType.TimedAI;
                case TaskTypeOptions.Treatment:
                    return task.ActionType == AnimalTaskType.Treatment;
                case TaskTypeOptions.Other:
                    // Other is the remainder: every action type that is neither a timed AI nor a
                    // treatment.
                    return task.ActionType != AnimalTaskType.TimedAI && task.ActionType != AnimalTaskType.Treatment;
                // Any option value not listed above filters nothing, so every task passes.
                default:
                    return true;
            }
        }
    }
}
