using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Application.ViewModels.Tasks.Filters
{
    public class FilterProtocolType : Filter
    {
        private readonly ProtocolTypeOptions _option;

        public FilterProtocolType(ProtocolTypeOptions option)
        {
            _option = option;
        }

        public override bool ApplyFilter(TaskItemViewModel task)
        {
            switch (_option)
            {
                case ProtocolTypeOptions.Program:
                    // Only the Protocol type counts as a program; every other type counts as a
                    // single action.
                    return task.ProtocolAction.ProtocolType == ProtocolType.Protocol;
                case ProtocolTypeOptions.SingleAction:
                    return task.ProtocolAction.ProtocolType != ProtocolType.Protocol;
                default:
                    // Any other option applies no restriction.
                    return true;
            }
        }
    }
}
