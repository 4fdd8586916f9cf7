/*
 * Summarizes one heartbeat from a zone integration: which integration sent it, when, its type and
 * raw data, the zone, health and job flags, pending changes, and sync, validity and failure times.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Data.Entities
{
    public class ZoneHeartbeatSummary
    {
        public ulong Id { get; set; }

        public ulong ZoneIntegrationId { get; set; }

        public string ZoneIntegrationName { get; set; }

        public ZoneIntegrationType IntegrationType { get; set; }

        public DateTimeOffset HeartbeatDate { get; set; }

        public HeartbeatType HeartbeatType { get; set; }

        /// <summary>
        /// Typed as object, so readers must cast it to the shape they expect for the heartbeat
        /// type.
        /// </summary>
        public object HeartbeatData { get; set; }

        public ZoneSummary Zone { get; set; }

        public bool IsHealthy { get; set; }

        public bool JobsEnabled { get; set; }

        public int PendingChanges { get; set; }

        /// <summary>
        /// This field and the two after it are nullable, so an unset time stays null instead of
        /// taking a default date.
        /// </summary>
        public DateTimeOffset? LastSyncReceivedDate { get; set; }

        public DateTimeOffset? ValidAsOf { get; set; }
        
        public DateTimeOffset? FailedAt { get; set; }
    }
}
