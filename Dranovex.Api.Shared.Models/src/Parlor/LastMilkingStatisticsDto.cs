/*
 * Aggregates the latest milking: overall milk, cow and hour totals with their averages, plus two
 * lists that break milking and washing down per shift.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Parlor
{
    public class LastMilkingStatisticsDto
    {
        public double TotalMilk { get; set; }

        /// <summary>
        /// TotalCows is a double here, not an int.
        /// </summary>
        public double TotalCows { get; set; }

        public double TotalHours { get; set; }

        public double AverageHours { get; set; }

        public double AverageMilkPerHour { get; set; }

        public double AverageCowsPerHour { get; set; }

        public IList<MilkShiftMilkingStatisticsDto> MilkShiftMilkingStatistics { get; set; }
        public IList<MilkShiftWashingStatisticsDto> MilkShiftWashingStatistics { get; set; }
    }
}
