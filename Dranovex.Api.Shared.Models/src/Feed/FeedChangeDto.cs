/*
 * Record of one change made at a dairy by a user, with its status, payload and the user's name.
 * The command type, entity type and entity id are nullable, and SourceChangeId can point at
 * another change's id.
 */
using System;
using Dranovex.Models.Feed;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Feed {
    public class FeedChangeDto {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public bool IsDeleted { get; set; }
        public ulong? SourceChangeId { get; set; }
        public ulong DairyId { get; set; }
        public ulong UserId { get; set; }
        public FeedCommandType? CommandType { get; set; }
        public FeedEntityType? EntityType { get; set; }
        public ulong? EntityId { get; set; }
        public string EntityOnPremiseGuid { get; set; }
        public ChangeStatus ChangeStatus { get; set; }
        public FeedChangeData ChangeData { get; set; }
        public FeedChangeUserDto User { get; set; }
    }
}
