/*
 * Describes one load by text, optional target and actual weights, and feeder name.
 */
namespace Dranovex.Api.Shared.Models.FeedWatch.Heartbeat
{
    public class LoadInformationDto
    {
        public string LoadDescription { get; set; }

        public double? TargetAsFedWeight { get; set; }

        public double? ActualAsFedWeight { get; set; }

        public string FeederName { get; set; }
    }
}
