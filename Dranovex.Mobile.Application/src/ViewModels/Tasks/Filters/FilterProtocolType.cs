/*
 * Splits tasks by the protocol type of their action into two options, Reproduction and Other.
 * Other is the exact negation of Reproduction, so every task matches one of the two. An option
 * outside both makes the filter keep every task.
 */
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Application.ViewModels.Tasks.Filters
{
    public class FilterProtocolType : Filter
    {
        /// <summary>
        /// Set once in the constructor and read on each ApplyFilter call to choose the switch
        /// branch.
        /// </summary>
        private readonly ProtocolTypeOptions _option;

        public FilterProtocolType(ProtocolTypeOptions option)
        {
            _option = option;
        }

        public override bool ApplyFilter(TaskItemViewModel task)
        {
            switch (_option)
            {
                case ProtocolTypeOptions.Reproduction:
                    // Only the Reproduction type counts; every other type counts as Other.
                    return task.ProtocolAction.ProtocolType == ProtocolType.Reproduction;
                case ProtocolTypeOptions.Other:
                    return task.ProtocolAction.ProtocolType != ProtocolType.Reproduction;
                default:
                    // Any other option applies no restriction.
                    return true;
            }
        }
    }
}
