using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Stored message as returned, with id, timestamps, author and moderation state added to the
    /// create fields.
    /// </summary>
    public class MessagesDto : MessagesCreateDto
    {
        /// <example>123456</example>
        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        /// <example>User</example>
        public AuthorType AuthorType { get; set; }

        /// <summary>
        /// The author user/driver employee/business unit employee ID.
        /// </summary>
        public ulong? AuthorId { get; set; }

        /// <summary>
        /// Set if the message content or message meta were moderated.
        /// </summary>
        public ulong? ModeratorId { get; set; }

        /// <summary>
        /// Deleted messages can still be returned, so readers check this flag.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
