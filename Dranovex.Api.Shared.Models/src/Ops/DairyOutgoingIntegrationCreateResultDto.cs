/*
 * Result of creating an outgoing integration: the saved integration plus the partner widget
 * installation outcome.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyOutgoingIntegrationCreateResultDto
    {
        public DairyOutgoingIntegrationDto DairyOutgoingIntegration { get; set; }
        public PartnerWidgetInstallationResultDto PartnerWidgetInstallationResult { get; set; }
    }
}
