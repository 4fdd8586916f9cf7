/*
 * A stored source farm. It holds the id, creation time and optional update time, the enabled and
 * deleted flags, and the number, name and herd code. It also holds the dairy id, optional origin
 * dairy and zone ids, and a summary of the origin dairy.
 */
using System;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class SourceFarmDto
    {
        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public bool IsEnabled { get; set; }
        public bool IsDeleted { get; set; }

        public ushort SourceFarmNumber { get; set; }

        public string SourceFarmName { get; set; }

        public string HerdCode { get; set; }

        public ulong DairyId { get; set; }

        public ulong? OriginDairyId { get; set; }

        public ulong? OriginZoneId { get; set; }

        public DairySummaryDto OriginDairy { get; set; }
    }
}
