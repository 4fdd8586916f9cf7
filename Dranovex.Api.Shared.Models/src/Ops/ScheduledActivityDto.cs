/*
 * Describes a scheduled activity as read back: when it runs, for how long, who it is assigned to,
 * the entity it came from and its result. ActivityData is dynamic, so its shape is not fixed here,
 * while the upsert shape types the same data through its generic parameter. AssignedToId may be
 * null.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class ScheduledActivityDto {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public bool IsDeleted { get; set; }
        public DomainType DomainType { get; set; }
        public SourceEntityDto SourceEntity { get; set; }
        public ScheduledActivityResultDto ActivityResult { get; set; }
        public DateTimeOffset Time { get; set; }
        public int DurationInMinutes { get; set; }
        public bool SetReminder { get; set; }
        public ScheduledActivityType ActivityType { get; set; }
        public dynamic ActivityData { get; set; }
        public ulong? AssignedToId { get; set; }
        public string Comments { get; set; }
    }
}
