/*
 * Links a protocol number and name to a plan id, with a Guid as its own Id.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class ProtocolPlan
    {
        public Guid Id { get; set; }

        public ulong ProtocolNumber { get; set; }

        public string ProtocolName { get; set; }

        public ulong ProtocolPlanId { get; set; }
    }
}
