/*
 * Describes a zone with its settings, herd code, premise id, test-day source and receive date, and
 * processing center type. It also nests the zone's integrations as a list of complete integration
 * shapes, so one read carries the zone and its integrations together.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class ZoneCompleteDto {
        public ulong Id { get; set; }
        public ulong DairyId { get; set; }
        public ulong TestDaySourceId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public string ZoneName { get; set; }
        public int ZoneNumber { get; set; }
        public ZoneType ZoneType { get; set; }
        public string HerdCode { get; set; }
        public string PremiseId { get; set; }
        /// <summary>
        /// TestDayReceiveDate is nullable, so a zone can have no receive date.
        /// </summary>
        public DateTimeOffset? TestDayReceiveDate { get; set; }
        public DairyRecordProcessingCenterType DrpcType { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsDeleted { get; set; }
        public IList<ZoneIntegrationCompleteDto> ZoneIntegrations { get; set; }
    }
}
