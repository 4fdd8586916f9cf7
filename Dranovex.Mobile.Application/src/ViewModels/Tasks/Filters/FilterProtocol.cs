/*
 * Keeps a task only when its protocol action carries a number equal to the number of the protocol
 * plan given at construction.
 */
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

        /// <summary>
        /// Casts the task's number to ulong before comparing it with the plan's ProtocolNumber.
        /// </summary>
        public override bool ApplyFilter(TaskItemViewModel task)
        {
            // A task with no ProtocolNumber matches no protocol.
            return task.ProtocolAction.ProtocolNumber.HasValue && (ulong)task.ProtocolAction.ProtocolNumber.Value == _option.ProtocolNumber;
        }
    }
}
