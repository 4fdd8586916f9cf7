/*
 * Base shape for a dairy's outgoing integration: the dairy and integration ids, its name, creation
 * time and enabled state. DairyOutgoingIntegrationDto extends it.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyOutgoingIntegrationSummaryDto
    {
        public ulong DairyId { get; set; }
        public ulong OutgoingIntegrationId { get; set; }
        public string OutgoingIntegrationName { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public bool IsEnabled { get; set; }
    }
}
