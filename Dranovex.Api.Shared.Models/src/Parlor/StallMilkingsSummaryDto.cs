using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// The stall milking summary
    /// </summary>
    /// <seealso cref="Models.Parlor.StallMilking"/>
    public class StallMilkingsSummaryDto
    {
        /// <summary>
        /// The ID of the parlor containing these stalls.
        /// </summary>
        public ulong ParlorId { get; set; }

        /// <summary>
        /// The shift number. Typically 1,2,3
        /// </summary>
        public int ShiftNumber { get; set; }

        /// <summary>
        /// Describe the stall.
        /// </summary>
        public List<StallMilkingDto> Stalls { get; set; }

        /// <summary>
        /// The tolerance milked count.
        /// </summary>
        public double ToleranceMilkedCount { get; set; }

        /// <summary>
        /// The  tolerance milk deviation.
        /// </summary>
        public double ToleranceMilkDeviation { get; set; }

        /// <summary>
        /// The tolerance average milk weight.
        /// </summary>
        public double ToleranceAverageMilkWeight { get; set; }

        /// <summary>
        /// The tolerance average milk duration.
        /// </summary>
        public double ToleranceAverageMilkDuration { get; set; }

        /// <summary>
        /// The tolerance average milk flow per minute.
        /// </summary>
        public double ToleranceAverageMilkFlowPerMinute { get; set; }

        /// <summary>
        /// The tolerance average conductivity.
        /// </summary>
        public double ToleranceAverageConductivity { get; set; }

        /// <summary>
        /// The tolerance average peak flow rate.
        /// </summary>
        public double ToleranceAveragePeakFlowRate { get; set; }

        /// <summary>
        /// The tolerance manual mode count.
        /// </summary>
        public double ToleranceManualModeCount { get; set; }

        /// <summary>
        /// The tolerance manual detach count.
        /// </summary>
        public double ToleranceManualDetachCount { get; set; }

        /// <summary>
        /// The shift average milk count.
        /// </summary>
        public double ShiftAverageMilkedCount { get; set; }

        /// <summary>
        /// The shift average milk deviation.
        /// </summary>
        public double ShiftAverageMilkDeviation { get; set; }

        /// <summary>
        /// The shift average milk weight.
        /// </summary>
        public double ShiftAverageMilkWeight { get; set; }

        /// <summary>
        /// The shift average milk duration.
        /// </summary>
        public double ShiftAverageMilkDuration { get; set; }

        /// <summary>
        /// The shift average milk flow per minute.
        /// </summary>
        public double ShiftAverageMilkFlowPerMinute { get; set; }

        /// <summary>
        /// The shift average conductivity.
        /// </summary>
        public double ShiftAverageConductivity { get; set; }

        /// <summary>
        /// The shift average peak flow.
        /// </summary>
        public double ShiftAveragePeakFlowRate { get; set; }

        /// <summary>
        /// The shift average manual mode.
        /// </summary>
        public double ShiftAverageManualModeCount { get; set; }

        /// <summary>
        /// The shift average detach mode.
        /// </summary>
        public double ShiftAverageManualDetachCount { get; set; }
    }
}
