namespace Dranovex.Api.Shared.Models.Parlor.Heartbeat
{
    /// <summary>
    /// Rotary Performance Statistics for Milking Mode in UI.
    /// </summary>
    public class RotaryPerformanceDto
    {
        /// <summary>
        /// The time in seconds a rotary parlor uses to complete 1 full rotation
        /// </summary>
        public int SecondsPerTurn { get; set; }

        /// <summary>
        /// Gets the seconds per stall, that we would otherwise have to calculate
        /// on multiple views. Calculation: SecondsPerTurn / StallCount
        /// </summary>
        /// <remarks>Used by DRANOVEX </remarks>
        public decimal SecondsPerStall { get; set; }

        /// <summary>
        /// Cows per hour.
        /// </summary>
        public int CowsPerHour { get; set; }

        /// <summary>
        /// turns per hour.
        /// </summary>
        public decimal TurnsPerHour { get; set; }
    }
}
