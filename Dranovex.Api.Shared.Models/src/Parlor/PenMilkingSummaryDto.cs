using System;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// Transfer object that summarize each shift of a pen. It will contain the same overall information, such as milk, time and so it as <see cref="PenMilkingShiftSummaryDto"/>,
    /// but here it will be aggregated for the provided pen.
    /// </summary>
    public class PenMilkingSummaryDto
    {
        #region Properties

        /// <summary>
        /// The dairy identifier.
        /// </summary>
        public ulong DairyId { get; set; }

        /// <summary>
        /// The zone identifier that were coming from.
        /// </summary>
        public ulong? ZoneId { get; set; }

        /// <summary>
        /// The zone for this particular summary, if applicable.
        /// </summary>
        public ZoneDto Zone { get; set; }

        /// <summary>
        /// The pen identifier that the summary is coming from, when combined with array the summary will be coming from multiple pens.
        /// </summary>
        public ulong? PenId { get; set; }

        /// <summary>
        /// The parlor identifier that were coming from.
        /// </summary>
        public ulong ParlorId { get; set; }

        /// <summary>
        /// The parlor info
        /// </summary>
        public ParlorDto Parlor { get; set; }

        /// <summary>
        /// The date of the shift.
        /// </summary>
        public DateTimeOffset ReportDate { get; set; }

        /// <summary>
        /// The shift number. Typically 1,2,3
        /// </summary>
        public int ShiftNumber { get; set; }

        /// <summary>
        /// When the shift started.
        /// </summary>
        public DateTimeOffset StartedAt { get; set; }

        /// <summary>
        /// When the shift ended.
        /// </summary>
        public DateTimeOffset EndedAt { get; set; }

        /// <summary>
        /// The number of cows that were put in the pen.
        /// </summary>
        public int PenCount { get; set; }

        /// <summary>
        /// The number of cows that were milked.
        /// </summary>
        public int MilkedCount { get; set; }

        /// <summary>
        /// The total weight of milk over the whole shift.
        /// </summary>
        public double TotalMilkWeight { get; set; }

        /// <summary>
        /// The total time the pen was milking in hours.
        /// </summary>
        public double DurationInHours { get; set; }

        /// <summary>
        /// Calculated property based on the total milk weight and the duration in hours.
        /// How much milk per hour the pen produced.
        /// </summary>
        public double MilkPerHour { get; set; }

        /// <summary>
        /// Calculated property based on the total milk weight and the count of milked cows.
        /// How much milk per cow the pen produced.
        /// </summary>
        public double MilkPerCow { get; set; }

        /// <summary>
        /// Calculated property based on the duration in hours and the count of milked cows.
        /// How many cows per hour the pen produced.
        /// </summary>
        public double CowsPerHour { get; set; }
        #endregion
    }
}
