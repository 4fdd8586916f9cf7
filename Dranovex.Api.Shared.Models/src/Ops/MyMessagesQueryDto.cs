using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Filters for the caller's messages, sent as a query string on top of the base query fields.
    /// </summary>
    public class MyMessagesQueryDto : BaseQueryDto
    {
        public bool UnreadOnly { get; set; }

        /// <summary>
        ///  Annotate signifying a barn map comment is being made annotation message saved in a message thread.
        /// Barn Map Assignment signifies an EmployeeTask is being assigned to a Employee from a Zone
        /// or Business Unit. TaskUpdate means an Employee has resolved or cancelled a Business Unit task.
        /// </summary>
        public IList<MessageType> MessageTypes { get; set; }

        /// <summary>
        /// An entity to pre-filter to in some cases (e.g. cow conditions)
        /// </summary>
        public MessageEntityType? EntityType { get; set; }

        public ulong? EntityId { get; set; }

        /// <summary>
        /// Builds "base&amp;UnreadOnly=...&amp;MessageTypes=...". Example: UnreadOnly false, types
        /// A and B gives "...&amp;UnreadOnly=False&amp;MessageTypes=A&amp;MessageTypes=B".
        /// </summary>
        public override string AsQueryString()
        {
            // The base string goes first; when it is empty the filter below drops it so no leading
            // "&" appears.
            var queryParams = new List<string> {base.AsQueryString()};

            // Always sent, even when false, because it is not nullable.
            queryParams.Add($"{nameof(UnreadOnly)}={UnreadOnly}");

            // Each type is a repeated key so the server binds them as a list; a null or empty list
            // adds nothing.
            if (MessageTypes != null && MessageTypes.Any()) queryParams.AddRange(MessageTypes.Select(mt => $"{nameof(MessageTypes)}={mt}"));

            if (EntityType.HasValue) queryParams.Add($"{nameof(EntityType)}={EntityType.Value}");

            if (EntityId.HasValue) queryParams.Add($"{nameof(EntityId)}={EntityId.Value}");

            // Drops empty parts so an empty base string does not leave a stray "&".
            return string.Join("&", queryParams.Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
