/*
 * Create-or-update body linking a product feature to a dairy, with feature data, optional expiry
 * and a deletion flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyProductFeatureUpsertDto
    {
        [Required]
        public ulong ProductFeatureId { get; set; }
        public FeatureData FeatureData { get; set; }
        public DateTimeOffset? ExpiresAt { get; set; }
        public bool IsDeleted { get; set; }
    }
}
