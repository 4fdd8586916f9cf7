/*
 * Describes a suspended zone integration, with its dairy and zone as nested summaries, its job and
 * pending-change state, and its expiry and failure details.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class SuspendedZoneIntegrationDto {
        public ulong ZoneIntegrationId { get; set; }
        public ZoneIntegrationType IntegrationType { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DairySummaryDto Dairy { get; set; }
        public ZoneSummaryDto Zone { get; set; }
        public string Name { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public DateTimeOffset? ExpiresAt { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsDeleted { get; set; }
        public bool JobsEnabled { get; set; }
        public int PendingChanges { get; set; }
        /// <summary>
        /// FailedAt is nullable and FailedJobId is a string, so either can be missing on a given
        /// record.
        /// </summary>
        public DateTimeOffset? FailedAt { get; set; }
        public string FailedJobId { get; set; }
        public string TableChangePath { get; set; }
    }
}
