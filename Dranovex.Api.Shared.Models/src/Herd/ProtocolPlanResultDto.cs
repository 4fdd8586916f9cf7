/*
 * Splits a protocol plan outcome into successful plans in Success and per-cow errors in Failure.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolPlanResultDto
    {
        public List<BaseProtocolPlanDto> Success;
        public List<ProtocolPlanErrorDto> Failure;
    }
}
