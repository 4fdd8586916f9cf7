/*
 * Request to cancel a protocol plan, with an optional cancellation date.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolPlanCancellationRequestDto
    {
        public DateTimeOffset? CancellationDate { get; set; }
    }
}
