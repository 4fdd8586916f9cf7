using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.Tasks.Filters
{
    public class FilterProtocol : Filter
    {
        private readonly ProtocolPlan _option;

        public FilterProtocol(ProtocolPlan option)
        {
            _option = option;
        }

        public override bool ApplyFilter(TaskItemViewModel task)
        {
            // Throws when the task has no ProtocolNumber, since Value is read without a check.
            return (ulong)task.ProtocolAction.ProtocolNumber.Value == _option.ProtocolNumber;
        }
    }
}
