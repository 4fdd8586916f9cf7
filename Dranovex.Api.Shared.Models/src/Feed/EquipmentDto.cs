/*
 * Describes one piece of feed equipment belonging to a dairy. Its id, dairy id and timestamps
 * satisfy the entity interfaces it implements, and UpdatedAt is nullable while CreatedAt is not.
 */
using System;
using Dranovex.Models.Feed;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class EquipmentDto : IEntity, IUpdateableEntity, ICreateableEntity
    {
        public ulong Id { get; set; }
        public ulong DairyId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }

        public int Number { get; set; }

        public string Name { get; set; }

        public EquipmentType EquipmentType { get; set; }

        /// <summary>
        /// The four weight settings are ints, so they cannot hold fractions, unlike the float
        /// capacities in the FeedWatch equipment shape.
        /// </summary>
        public int ScaleDetectWeight { get; set; }

        public int MinimumMixWeight { get; set; }

        public int MaximumWeightCapacity { get; set; }

        public int MixWeightTolerance { get; set; }

        public bool IsCommunicationEnabled { get; set; }
    }
}
