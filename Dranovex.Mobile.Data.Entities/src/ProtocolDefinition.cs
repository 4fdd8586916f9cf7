/*
 * Defines one protocol: its number, name, event code, remark template, destination pen, withdrawal
 * and timing days, cost, flags for who it applies to, its order and its per-day details.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class ProtocolDefinition
    {
        public int ProtocolNumber { get; set; }

        public string Name { get; set; }

        public int EventCode { get; set; }

        public string RemarkTemplate { get; set; }

        public bool Prompt { get; set; }

        /// <summary>
        /// Nullable, so a protocol may name no destination pen.
        /// </summary>
        public int? DestinationPen { get; set; }

        public int MilkWithdrawalDays { get; set; }

        public int BeefWithdrawalDays { get; set; }

        public int DurationInDays { get; set; }

        public int RecheckDays { get; set; }

        public int Cost { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsAdultProtocol { get; set; }

        public bool IsHeiferProtocol { get; set; }

        public int DisplayOrder { get; set; }

        /// <summary>
        /// One entry per scheduled day; each entry gives its own day number, note, action type and
        /// quarters.
        /// </summary>
        public IList<ProtocolDetailsDefinition> Details { get; set; }

        public bool IsOptional { get; set; }
    }
}
