/*
 * One pen's meter performance, identified by both PenId and PenNumber. Its fields mirror
 * MeterPerformanceAveragesDto without the Average prefix.
 */
namespace Dranovex.Api.Shared.Models.Parlor
{
    public class MeterPerformancePerPenDto
    {
        public ulong PenId { get; set; }

        /// <summary>
        /// A ushort here, while DairyCowStallMilkingDto uses int, so copying an int PenNumber into
        /// this one needs an explicit cast.
        /// </summary>
        public ushort PenNumber { get; set; }

        public double PercentUnitsWereAttached { get; set; }

        public double MilkPerStallPerHour { get; set; }

        public double CowsPerStallPerHour { get; set; }

        public double Flow0To15Seconds { get; set; }

        public double Flow15To30Seconds { get; set; }

        public double Flow30To60Seconds { get; set; }

        public double PeakFlowRate { get; set; }

        public double MilkInFirst2Minutes { get; set; }

        public double PercentMilkIn2Minutes { get; set; }
    }
}
