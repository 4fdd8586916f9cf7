using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Fields a sender may set or change on a message; MessageDataType says how MessageData is
    /// read.
    /// </summary>
    public class MessagesUpdateDto
    {
        /// <example>Task</example>
        /// <remarks>Specifies the top level messages entity type</remarks>
        [Required]
        public MessageEntityType EntityType { get; set; }

        /// <summary>
        /// Usability/task.
        /// If the message's %7BTask Type%7D is "Request", the message entity
        /// id must be unset when sending the message. E.g. a mechanic requested from the driver's
        /// app wont have an Int ID set as it's only stored at confirmation or rejection by the
        /// dispatcher.
        /// </summary>
        public ulong? EntityId { get; set; }

        /// <example>This is a summary</example>
        [Required(AllowEmptyStrings = false)]
        public string Summary { get; set; }

        /// <remarks>Specifies the deserialization message type for the MessageData</remarks>
        /// <example>TaskData</example>
        [Required]
        public MessageDataType MessageDataType { get; set; }

        /// <example>GPS</example>
        [Required]
        public MessageType MessageType { get; set; }

        /// <example>
        /// {
        ///   "instructionIds": [
        ///     18
        ///   ],
        ///   "comments": "hello world \ud83d\ude00",
        ///   "mediaIds": [
        ///     22
        ///   ]
        /// }
        /// </example>
        /// <remarks>
        /// The data model for the task, annotation, barn map assignment, select a task message (task id can't be
        /// serialized as it doesn't exist yet. Referencing the sender message id will ensure the declined task
        /// messages are associated.
        /// </remarks>
        public object MessageData { get; set; }

        /// <summary>
        /// The minimum role the reader must be associated with to read the message.
        /// A role of Owner will only send notify owners.
        /// </summary>
        [Required]
        public ulong EntityMinimumPermission { get; set; }
    }
}
