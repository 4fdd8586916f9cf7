/*
 * Create or update body for an outgoing integration. Name and cron are required; the form arrives
 * as a typed FormConfiguration and partner widgets as a PartnerWidgetsDto.
 */
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class OutgoingIntegrationUpsertDto
    {
        [Required]
        public string IntegrationName { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Rejects a null, empty or whitespace-only cron expression; the cron text itself is not
        /// parsed here.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string FrequencyCron { get; set; }

        public bool TreatDairiesIndividually { get; set; }

        public OutgoingIntegrationType IntegrationType { get; set; }

        public JObject Configuration { get; set; }

        /// <summary>
        /// Will be persisted only for draft integrations
        /// </summary>
        public OutgoingIntegrationStatus Status { get; set; }

        public PartnerWidgetsDto PartnerWidgets { get; set; }

        public FormConfiguration FormConfiguration { get; set; }

        public string FormInstructions { get; set; }
    }
}
