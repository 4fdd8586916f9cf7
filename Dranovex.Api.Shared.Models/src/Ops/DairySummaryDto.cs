/*
 * Compact dairy listing entry with type, time zone, summarized address, visibility, company id and
 * feeding strategy.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairySummaryDto
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DairyType Type { get; set; }
        public string TimeZone { get; set; }
        public AddressSummaryDto Address { get; set; }
        public bool IsDiscoverable { get; set; }
        public ulong CompanyId { get; set; }
        public DairyFeedingStrategy FeedingStrategy { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add codes without a null check.
        /// </summary>
        public List<string> HerdCodes { get; set; } = new List<string>();
    }
}
