/*
 * Result of checking an event against a protocol: the plan, the event code and whether it causes
 * disenrollment.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolEventCheckResultDto
    {
        public ProtocolPlanDto ProtocolPlan { get; set; }
        public int EventCode { get; set; }
        public bool CausesDisenrollment { get; set; }
    }
}
