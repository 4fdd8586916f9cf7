namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Create body; adds thread and reply links to the update fields.
    /// </summary>
    public class MessagesCreateDto : MessagesUpdateDto
    {
        /// <summary>
        /// Optional as non stored transient Messages can have no threads.
        /// Cannot be set along %7BCreatedForEntityId%7D
        /// </summary>
        public ulong? ThreadId { get; set; }

        /// <summary>
        /// This property cannot be set when creating entities with a MessageCategory other than NotSaved.
        /// </summary>
        public ulong? ReplyToId { get; set; }
    }
}
