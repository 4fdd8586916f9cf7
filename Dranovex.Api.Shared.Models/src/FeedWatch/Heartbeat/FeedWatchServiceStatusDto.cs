/*
 * Reports whether the service is running, as a single flag.
 */
namespace Dranovex.Api.Shared.Models.FeedWatch.Heartbeat
{
    public class FeedWatchServiceStatusDto
    {
        public bool IsRunning { get; set; }
    }
}
