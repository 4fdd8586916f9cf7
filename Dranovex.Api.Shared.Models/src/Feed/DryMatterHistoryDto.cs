/*
 * Records one dry-matter percentage change, when it happened and who made it.
 */
using System;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class DryMatterHistoryDto
    {
        public DateTimeOffset ChangedAt { get; set; }

        public decimal DryMatterPercent { get; set; }

        public string ChangedBy { get; set; }
    }
}
