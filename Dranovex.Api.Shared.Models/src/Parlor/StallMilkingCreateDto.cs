using System;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// Data transfer object for creating a <see cref="Models.Parlor.StallMilking"/>
    /// </summary>
    public class StallMilkingCreateDto
    {
        #region Properties

        /// <summary>
        /// The milk stall number.
        /// </summary>
        public int StallNumber { get; set; }

        /// <summary>
        /// The shift number. Typically 1,2,3
        /// </summary>
        public int ShiftNumber { get; set; }

        /// <summary>
        /// The date of the report.
        /// </summary>
        public DateTimeOffset ReportDate { get; set; }

        /// <summary>
        /// The milked count.
        /// </summary>
        public int MilkedCount { get; set; }

        /// <summary>
        /// The milk deviation.
        /// </summary>
        public double MilkDeviation { get; set; }

        /// <summary>
        /// The average milk weight.
        /// </summary>
        public double AverageMilkWeight { get; set; }

        /// <summary>
        /// The average milk duration.
        /// </summary>
        public double AverageMilkDuration { get; set; }

        /// <summary>
        /// The average milk flow per minute.
        /// </summary>
        public double AverageMilkFlowPerMinute { get; set; }

        /// <summary>
        /// The average conductivity.
        /// </summary>
        public double AverageConductivity { get; set; }

        /// <summary>
        /// The average peak flow rate.
        /// </summary>
        public double AveragePeakFlowRate { get; set; }

        /// <summary>
        /// The manual mode count.
        /// </summary>
        public int ManualModeCount { get; set; }

        /// <summary>
        /// The manual detach count.
        /// </summary>
        public int ManualDetachCount { get; set; }
        #endregion
    }
}
