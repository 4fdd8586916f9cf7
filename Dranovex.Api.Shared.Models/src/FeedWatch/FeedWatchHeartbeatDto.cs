/*
 * Bundles one heartbeat report from a device identified by serial number. It holds per-equipment
 * status plus the task scheduler, integration import, service and feeding statistics sections. It
 * has no snake_case attribute, so its names follow the serializer's settings.
 */
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.FeedWatch.Heartbeat;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    public class FeedWatchHeartbeatDto
    {
        public string SerialNumber { get; set; }

        public IEnumerable<EquipmentStatusDto> EquipmentStatus { get; set; }

        public TaskSchedulerStatusDto TaskSchedulerStatus { get; set; }

        public DairyCompIntegrationStatusDto DairyCompIntegrationStatus { get; set; }

        public FeedWatchServiceStatusDto FeedWatchServiceStatus { get; set; }

        public FeedingStatisticsDto FeedingStatistics { get; set; }
    }
}
