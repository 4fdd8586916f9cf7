/*
 * Reports a parlor's current state: name, on-premise GUID, type, stall count, status, its milking
 * and washing modes, and its barrels.
 */
using System;
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Parlor.Heartbeat;
using Dranovex.Models.Parlor;

namespace Dranovex.Api.Shared.Models.Parlor
{
    public class ParlorCompHeartbeatDto
    {
        public string Name { get; set; }

        public Guid OnPremiseGuid { get; set; }

        public ParlorType Type { get; set; }

        public int TotalStalls { get; set; }

        public ParlorStatus Status { get; set; }

        public MilkingModeDto Milking { get; set; }

        public WashingModeDto Washing { get; set; }

        public IEnumerable<BarrelDto> Barrels { get; set; }
    }
}
