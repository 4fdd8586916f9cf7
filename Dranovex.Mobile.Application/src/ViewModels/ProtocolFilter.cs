/*
 * Read-only snapshot of a protocol plan's number and name, copied once in the constructor for use
 * as a filter option.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class ProtocolFilter
    {
        public ProtocolFilter(ProtocolPlan protocolPlan)
        {
            ProtocolNumber = protocolPlan.ProtocolNumber;
            ProtocolName = protocolPlan.ProtocolName;
        }

        public string ProtocolName { get; }
        public ulong ProtocolNumber { get; }
    }
}
