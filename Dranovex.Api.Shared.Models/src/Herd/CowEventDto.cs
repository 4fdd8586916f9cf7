/*
 * Extends the base cow event with a protocol plan, which may be null.
 */
using Dranovex.Api.Shared.Extensions;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowEventDto : BaseCowEventDto
    {
        public ProtocolPlanDto ProtocolPlan { get; set; }
    }
}
