/*
 * Records when pen counts and items were last imported; either time may be null.
 */
using System;

namespace Dranovex.Api.Shared.Models.FeedWatch.Heartbeat
{
    public class DairyCompIntegrationStatusDto
    {
        public DateTimeOffset? PenCountLastImportedAt { get; set; }

        public DateTimeOffset? ItemsLastImportedAt { get; set; }
    }
}
