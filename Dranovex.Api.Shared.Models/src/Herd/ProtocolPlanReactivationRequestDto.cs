using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// A null date leaves the choice of reactivation date to the server.
    /// </summary>
    public class ProtocolPlanReactivationRequestDto
    {
        public DateTimeOffset? ReactivationDate { get; set; }
    }
}
