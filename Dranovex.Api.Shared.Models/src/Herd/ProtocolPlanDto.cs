/*
 * A protocol plan with its tasks, a cancelled flag and its reactivation state, on top of
 * BaseProtocolPlanDto.
 */
using Dranovex.Models.Herd;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolPlanDto : BaseProtocolPlanDto
    {
        public IList<AnimalTaskDto> Tasks { get; set; }

        public bool IsCancelled { get; set; }

        public ProtocolPlanReactivationState ReactivationState { get; set; }
    }
}
