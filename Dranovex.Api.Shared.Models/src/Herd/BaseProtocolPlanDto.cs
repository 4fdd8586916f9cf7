/*
 * Carries one protocol plan tied to a single cow event of a dairy as plain settable properties,
 * with the plan's own payload nested in PlanData. It has no logic of its own, so any checks on
 * dates or status belong to the code that fills it.
 */
using System;
using NodaTime;
using Dranovex.Api.Shared.Extensions;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Herd;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class BaseProtocolPlanDto
    {
        public ulong Id { get; set; }
        public ulong DairyId { get; set; }

        public ulong DairyCowId { get; set; }

        public ulong CowEventId { get; set; }

        public string EventRemark { get; set; }
        public byte Lactation { get; set; }
        public int? DaysInMilk { get; set; }

        /// <summary>
        /// PenId may be null, but PenNumber is a non-nullable ushort, so it then stays at its
        /// default of 0.
        /// </summary>
        public ulong? PenId { get; set; }
        public ushort PenNumber { get; set; }

        public int ProtocolNumber { get; set; }
        public string ProtocolName { get; set; }
        public ProtocolPlanStatus ProtocolPlanStatus { get; set; }
        public DateTimeOffset StartDate { get; set; }
        public DateTimeOffset EndDate { get; set; }
        public DateTimeOffset? MilkWithdrawalDate { get; set; }
        public DateTimeOffset? BeefWithdrawalDate { get; set; }
        public ProtocolType ProtocolType { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public ProtocolPlanDataDto PlanData { get; set; }
    }
}
