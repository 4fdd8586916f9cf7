using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// Data transfer object the will be used to summarize each pen for a specific milk shift.
    /// </summary>
    public class PenMilkingShiftSummaryDto
    {

        /// <summary>
        /// Calculated property based on the total milk and the total time the pen was milking.
        /// How much milk has been produced in one hour.
        /// </summary>
        public double TotalMilkPerHour { get; set; }

        /// <summary>
        /// The shift number. Typically 1,2,3
        /// </summary>
        public int ShiftNumber { get; set; }

        /// <summary>
        /// The Data for each of the pens that are in the specified shift.
        /// </summary>
        public IList<PenMilkingDto> PenMilkings { get; set; }

        /// <summary>
        /// The dairy identifier.
        /// </summary>
        public ulong DairyId { get; set; }

        /// <summary>
        /// The zone identifier.
        /// </summary>
        public ulong? ZoneId { get; set; }

        /// <summary>
        /// The ID of the parlor generating the data.
        /// </summary>
        public ulong ParlorId { get; set; }

        /// <summary>
        /// The total weight of milk over the whole shift.
        /// </summary>
        public double TotalMilkWeight { get; set; }

        /// <summary>
        /// The total number of cows that were milked.
        /// </summary>
        public double TotalMilkedCount { get; set; }

        /// <summary>
        /// The total number of unidentified animals.
        /// </summary>
        public double TotalUnidentifiedAnimals { get; set; }

        /// <summary>
        /// When the first pen started milking.
        /// </summary>
        public DateTimeOffset FirstStartedAt { get; set; }

        /// <summary>
        /// When the last pen ended milking.
        /// </summary>
        public DateTimeOffset LastEndedAt { get; set; }

        /// <summary>
        /// Calculated property based on the total milk and the total cows that were milked.
        /// How much milk each cow produced during this shift
        /// </summary>
        public double TotalMilkPerCow { get; set; }

        /// <summary>
        /// The total time the pen was milking in minutes.
        /// </summary>
        public string TotalTime { get; set; }

        /// <summary>
        /// Calcaluted property based on the cows milked and the total time.
        /// How many cows have been milked in one hour.
        /// </summary>
        public double TotalCowsPerHour { get; set; }

        /// <summary>
        /// The average duration of milking time of all the pens.
        /// </summary>
        public double AverageMilkingDuration { get; set; }

        /// <summary>
        /// The average milking pulsation deviation of all the pens (0-100).
        /// </summary>
        public double AverageMilkingDeviation { get; set; }

        /// <summary>
        /// How much milk has been produced in a minute using the total weight and the total time this pen was milking in minutes.
        /// </summary>
        public double AverageMilkPerMinute { get; set; }
    }
}
