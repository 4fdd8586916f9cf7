/*
 * A pen in a zone with its number, head count, drop settings and optional dry-matter targets per
 * head, plus a nested list of PenDailyHistoryDto rows.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Feed {
    public class FeedPenDto {
        public ulong Id { get; set; }
        public ulong ZoneId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        /// <summary>
        /// PenNumber is a ushort here, which limits it to 0–65535, while FeedPenRecipeAssignmentDto
        /// holds the pen number as an int.
        /// </summary>
        public ushort PenNumber { get; set; }
        public string Description { get; set; }
        public bool IsEnabled { get; set; }
        public int PenCount { get; set; }
        public int MinimumDropWeight { get; set; }
        public int DropOrder { get; set; }
        public decimal? TargetDryMatterPerHead { get; set; }
        public decimal? RationTargetDryMatterPerHead { get; set; }
        public IList <PenDailyHistoryDto> PenDailyHistories { get; set; }
    }
}
