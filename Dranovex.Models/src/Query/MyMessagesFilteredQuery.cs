/*
 * Paged message query filtered by unread state and message types, with optional entity type and
 * entity ID filters.
 */
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Models.Query
{
    public class MyMessagesFilteredQuery : PaginationQuery
    {
        public MyMessagesFilteredQuery(int pageSize, int currentPage, bool unreadOnly, IList<MessageType> messageTypes) : base(pageSize, currentPage)
        {
            UnreadOnly = unreadOnly;
            MessageTypes = messageTypes;
        }

        public bool UnreadOnly { get; set; }
        public IList<MessageType> MessageTypes { get; set; }
        /// <summary>
        /// The entity filters are not constructor arguments, so they are set after the query is
        /// created.
        /// </summary>
        public MessageEntityType? EntityType { get; set; }
        public ulong? EntityId { get; set; }
    }
}
