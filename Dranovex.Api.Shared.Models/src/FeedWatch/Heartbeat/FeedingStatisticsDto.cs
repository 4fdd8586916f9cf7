/*
 * Summarizes feeding totals: three nullable as-fed weights, so a missing figure differs from zero,
 * and counts of batch and premix loads.
 */
namespace Dranovex.Api.Shared.Models.FeedWatch.Heartbeat
{
    public class FeedingStatisticsDto
    {
        public decimal? TotalAsFedWeight { get; set; }

        public decimal? CompletedAsFedWeight { get; set; }

        public decimal? PriorDayPickedUpAsFedWeight { get; set; }

        public int BatchLoadsCount { get; set; }

        public int PremixLoadsCount { get; set; }
    }
}
