/*
 * Request body naming the message ids to mark as read.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class MessagesToMarkAsReadDto
    {
        public IList<ulong> MessageIds { get; set; }
    }
}
