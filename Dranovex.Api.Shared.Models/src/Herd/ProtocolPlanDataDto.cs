/*
 * Plan data: the event codes that disenroll, and an optional OvSynch type.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolPlanDataDto
    {
        public int[] DisenrollingEvents { get; set; }
        public OvSynchType? OvSynchType { get; set; }
    }
}
