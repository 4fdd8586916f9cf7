/*
 * Describes a test-day source with an id, a creation time, an optional update time, a description
 * and an optional vendor integration id.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class TestDaySourceDto
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public string Description { get; set; }
        public ulong? VendorIntegrationId { get; set; }
    }
}
