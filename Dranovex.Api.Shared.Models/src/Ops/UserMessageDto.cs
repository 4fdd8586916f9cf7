/*
 * Links a message id to a recipient id, with its own id and creation time.
 */
using System;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserMessageDto : IEntity, ICreateableEntity {
        public ulong Id { get; set; }
        public ulong MessageId { get; set; }
        public ulong RecipientId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
    }
}
