using System;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// Shift-level rotary performance for one parlor, keyed by ParlorId, ShiftNumber and
    /// ReportDate. The turn times are TimeSpan values even though their names say minutes, while
    /// the per-stall figures are plain doubles in seconds. Effective sums the uptime of every
    /// stall, so it can be longer than the shift itself.
    /// </summary>
    public class RotaryParlorMilkingSummaryUpsertDto
    {
        #region Properties
        /// <summary>
        /// The Id of the parlor.
        /// </summary>
        public ulong ParlorId { get; set; }

        /// <summary>
        /// The shift number. Typically 1,2,3
        /// </summary>
        public int ShiftNumber { get; set; }

        /// <summary>
        /// The date of the report.
        /// </summary>
        public DateTimeOffset ReportDate { get; set; }
        
        /// <summary>
        /// The average minutes per turn the parlor achieved.
        /// </summary>
        public TimeSpan AverageMinutesPerTurn { get; set; }
        
        /// <summary>
        /// The fastest minutes per turn the parlor achieved.
        /// </summary>
        public TimeSpan FastestMinutesPerTurn { get; set; }

        /// <summary>
        /// The average time in seconds per stall of a rotary.
        /// </summary>
        /// <remarks>Accidental extract of <see cref="Models.Parlor.StallMilking.AverageMilkDuration"/> to rotary parlor level.</remarks>
        public double AverageSecondsPerStall { get; set; }

        /// <summary>
        /// The fastest average in seconds per stall of a rotary.
        /// </summary>
        /// <remarks>Accidental extract of <see cref="Models.Parlor.StallMilking.AverageMilkDuration"/> to rotary parlor level.</remarks>
        public double FastestSecondsPerStall { get; set; }

        /// <summary>
        /// The average cows per hour that was achieved by the rotary parlor.
        /// </summary>
        public int AverageCowsPerHour { get; set; }

        /// <summary>
        /// The fastest cows per hour that was achieved by the rotary parlor.
        /// </summary>
        public int FastestCowsPerHour { get; set; }

        /// <summary>
        /// The average of full rotations per hour of a rotary parlor.
        /// </summary>
        public int AverageTurnsPerHour { get; set; }

        /// <summary>
        /// The fastest average full rotations per hour of a rotary parlor.
        /// </summary>
        public int FastestTurnsPerHour { get; set; }

        /// <summary>
        /// get the effective time of this shift. This is calculated by summing up in minutes the total uptime for each stall. this means it accounts
        /// for all stalls parlor wide and not just 1 stall.
        /// </summary>
        public TimeSpan Effective { get; set; }

        /// <summary>
        /// The efficiency of the parlor
        /// </summary>
        public double Efficiency { get; set; }
        #endregion
    }
}
