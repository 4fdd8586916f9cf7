/*
 * Reports one equipment's state in a heartbeat, keyed by OnPremiseGuid instead of an
 * identification record. It carries queue size, send and receive times, a communicating flag, the
 * previous and next loads, and export status.
 */
using System;

namespace Dranovex.Api.Shared.Models.FeedWatch.Heartbeat
{
    public class EquipmentStatusDto
    {
        public Guid OnPremiseGuid { get; set; }

        public int ItemsInQueue { get; set; }

        public DateTimeOffset? DataLastSentAt { get; set; }

        public DateTimeOffset? DataLastReceivedAt { get; set; }

        public bool IsCommunicating { get; set; }

        public LoadInformationDto PreviousLoad { get; set; }

        public LoadInformationDto NextLoad { get; set; }

        public string ExportStatus { get; set; }

        public DateTimeOffset? ExportedAt { get; set; }
    }
}
