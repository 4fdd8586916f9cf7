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
                case TaskTypeOptions.OPEN:
                    return task.ActionType == AnimalTaskType.OpenChangeMovement;
                case TaskTypeOptions.PREGNANT:
                    return task.ActionType == AnimalTaskType.PregnancyDetected;
                case TaskTypeOptions.HEALTH:
                    // Health is the remainder: every action type that is neither an open change
                    // movement nor a detected pregnancy.
                    return task.ActionType != AnimalTaskType.OpenChangeMovement && task.ActionType != AnimalTaskType.PregnancyDetected;
                default:
                    // Any other option applies no restriction.
                    return true;
            }
        }
    }
}
