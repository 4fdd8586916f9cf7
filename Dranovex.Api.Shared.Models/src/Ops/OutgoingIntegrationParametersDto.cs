/*
 * Integration summary plus its form configuration JSON and form instructions.
 */
using Newtonsoft.Json.Linq;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class OutgoingIntegrationParametersDto : OutgoingIntegrationSummaryDto
    {
        public JObject FormConfiguration { get; set; }

        public string FormInstructions { get; set; }
    }
}
