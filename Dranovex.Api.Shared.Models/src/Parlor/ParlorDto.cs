/*
 * Parlor view that extends ParlorUpsertDto's fields. It adds an Id and timestamps, a number and
 * manufacturer, milking and washing lists, the latest statistics, and the current shift and pen.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Parlor
{
    public class ParlorDto : ParlorUpsertDto
    {
        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        /// <summary>
        /// A nullable ushort, unlike the non-null int CurrentShift and CurrentPen.
        /// </summary>
        public ushort? ParlorNumber { get; set; }

        public string ParlorManufacturer { get; set; }

        public IList<PenMilkingDto> Milkings { get; set; }

        public IList<WashingDto> Washings { get; set; }

        /// <summary>
        /// Stays null until assigned; nothing here fills it from Milkings or Washings.
        /// </summary>
        public LastMilkingStatisticsDto LastMilkingStatistics { get; set; }

        public int CurrentShift { get; set; }

        public int CurrentPen { get; set; }

        public ulong? ZoneIntegrationId { get; set; }
    }
}
