/*
 * Holds the averaged counterparts of MeterPerformancePerPenDto's fields. Each name is the per-pen
 * name with an Average prefix, and MeterPerformanceSummaryDto pairs this object with the per-pen
 * list.
 */
namespace Dranovex.Api.Shared.Models.Parlor
{
    public class MeterPerformanceAveragesDto
    {
        public double AveragePercentUnitsWereAttached { get; set; }

        public double AverageMilkPerStallPerHour { get; set; }

        public double AverageCowsPerStallPerHour { get; set; }

        /// <summary>
        /// The three flow fields cover 0 to 15, 15 to 30 and 30 to 60 seconds.
        /// </summary>
        public double AverageFlow0To15Seconds { get; set; }

        public double AverageFlow15To30Seconds { get; set; }

        public double AverageFlow30To60Seconds { get; set; }

        public double AveragePeakFlowRate { get; set; }

        public double AverageMilkInFirst2Minutes { get; set; }

        public double AveragePercentMilkIn2Minutes { get; set; }
    }
}
