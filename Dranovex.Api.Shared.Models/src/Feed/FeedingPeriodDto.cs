/*
 * A named period within a zone bounded by StartTime and EndTime; it implements IUpdateableEntity
 * but not ICreateableEntity, although it still has a CreatedAt field.
 */
using System;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Feed {
    public class FeedingPeriodDto : IEntity, IUpdateableEntity {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public ulong Id { get; set; }

        public ulong ZoneId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public string Name { get; set; }

        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }
    }
}
