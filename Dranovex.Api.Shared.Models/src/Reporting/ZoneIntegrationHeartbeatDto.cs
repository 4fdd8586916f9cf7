/*
 * Records one heartbeat from a zone integration: its type, creation time and payload.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class ZoneIntegrationHeartbeatDto : IEntity, ICreateableEntity
    {
        public ulong Id { get; set; }
        public ulong ZoneIntegrationId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public HeartbeatType HeartbeatType { get; set; }
        /// <summary>
        /// Typed as object, so the payload has no fixed shape and readers must check it at run
        /// time.
        /// </summary>
        public object HeartbeatData { get; set; }
    }
}
