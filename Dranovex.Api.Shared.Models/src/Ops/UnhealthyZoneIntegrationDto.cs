/*
 * Flattens an unhealthy zone integration into one row: the integration, its issue type and event
 * date, plus its zone and dairy ids and names, herd code and serial number, with no nested
 * objects.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UnhealthyZoneIntegrationDto {
        public ulong IntegrationId { get; set; }
        public string IntegrationName { get; set; }
        public ZoneIntegrationType IntegrationType { get; set; }
        public IssueType IssueType { get; set; }
        public DateTimeOffset? EventDate { get; set; }
        public ulong ZoneId { get; set; }
        public string ZoneName { get; set; }
        public string HerdCode { get; set; }
        public ulong DairyId { get; set; }
        public string DairyName { get; set; }
        public string SerialNumber { get; set; }
    }
}
