/*
 * Pairs a dairy's product feature record id with the product feature's id, name and domain. It
 * also holds an optional expiry and the creator and last updater, both as ids and as actor
 * objects.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    // return info about DairyProductFeature along with some info about ProductFeatures
    public class DairyProductFeatureDto
    {
        public ulong DairyProductFeatureId { get; set; }
        public ulong ProductFeatureId { get; set; }
        public string Name { get; set; }
        public DomainType DomainType { get; set; }
        /// <summary>
        /// These attributes only tell display and editor templates to show a yyyy-MM-dd date; JSON
        /// serialization ignores them.
        /// </summary>
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:yyyy-MM-dd}", ApplyFormatInEditMode = true)]
        public DateTimeOffset? ExpiresAt { get; set; }
        public ActorDto Creator { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public ulong? CreatedBy { get; set; }
        public ActorDto Updater { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public ulong? UpdatedBy { get; set; }
    }
}
