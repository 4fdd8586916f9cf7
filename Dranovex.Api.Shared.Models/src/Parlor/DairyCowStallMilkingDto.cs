/*
 * Records one stall milking in a parlor shift. It links dairy, parlor and pen, can name a cow, and
 * holds start and end TimeSpans with the report date.
 */
using System;

namespace Dranovex.Api.Shared.Models.Parlor
{
    public class DairyCowStallMilkingDto
    {
        public ulong Id { get; set; }

        public ulong DairyId { get; set; }

        public ulong ParlorId { get; set; }

        public int ShiftNumber { get; set; }

        /// <summary>
        /// DairyCowId and CowNumber are nullable, so a stall record can exist without an identified
        /// cow.
        /// </summary>
        public ulong? DairyCowId { get; set; }

        public int? CowNumber { get; set; }

        public int StallNumber { get; set; }

        /// <summary>
        /// TimeSpan values carry no date part; the day comes from ReportDate.
        /// </summary>
        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }

        public double Duration { get; set; }

        //Pen
        public ulong PenId { get; set; }

        public int PenNumber { get; set; }

        public DateTimeOffset ReportDate { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }
    }
}
