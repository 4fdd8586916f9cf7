/*
 * Read model of an outgoing integration: owning company, schedule cron, type, status, soft-delete
 * flag and a count of connected dairies. Configuration and FormConfiguration are free-form JSON
 * objects here, while the upsert model takes the form as a typed FormConfiguration.
 */
using Newtonsoft.Json.Linq;
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class OutgoingIntegrationDto
    {
        public ulong Id { get; set; }

        public ulong CompanyId { get; set; }

        public string IntegrationName { get; set; }

        public string Description { get; set; }

        public string FrequencyCron { get; set; }

        public bool TreatDairiesIndividually { get; set; }

        public OutgoingIntegrationType IntegrationType { get; set; }

        public JObject Configuration { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public OutgoingIntegrationStatus Status { get; set; }

        public bool IsDeleted { get; set; }

        public JObject FormConfiguration { get; set; }

        /// <summary>
        /// Serialized as an object whose widget list sits under the partnerWidgets key.
        /// </summary>
        public PartnerWidgetsDto PartnerWidgets { get; set; }

        public string FormInstructions { get; set; }

        /// <summary>
        /// This is so UI can know how many dairies have subscribed for N=the Outgoing Integration.
        /// </summary>
        public int ConnectedDairiesCount { get; set; }
    }
}
