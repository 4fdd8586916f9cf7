namespace Dranovex.Api.Shared.Models.Parlor.Heartbeat
{
    /// <summary>
    /// Rotary Performance Statistics for Milking Mode in UI.
    /// </summary>
    public class RotaryStatisticsDto
    {
        /// <summary>
        /// The minutes it takes to complete 1 full turn.
        /// </summary>
        public decimal CurrentSpeed { get; set; }

        /// <summary>
        /// The best performance statistics of the rotary
        /// </summary>
        public RotaryPerformanceDto FastestPerformance { get; set; }

        /// <summary>
        /// The average of the performance statistics
        /// </summary>
        public RotaryPerformanceDto AveragePerformance { get; set; }

        /// <summary>
        /// Performance of the rotary wihtout downtime.
        /// </summary>
        public RotaryPerformanceDto EffectivePerformance { get; set; }
    }
}
