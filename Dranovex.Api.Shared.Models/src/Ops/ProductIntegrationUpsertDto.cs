/*
 * Create or update body for a product integration, with each property bound to a camelCase JSON
 * name. Name, description, form description, form instructions and categories are required;
 * Features is required only conditionally, through RequiredIfSet on OutgoingIntegrations.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Ops;
using Newtonsoft.Json;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class ProductIntegrationUpsertDto
    {
        [Required]
        [JsonProperty("name")]
        public string Name { get; set; }

        [Required]
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Id lists of linked vendor and outgoing integrations.
        /// </summary>
        [JsonProperty("vendorIntegrations")]
        public IList<ulong> VendorIntegrations { get; set; }

        [JsonProperty("outgoingIntegrations")]
        public IList<ulong> OutgoingIntegrations { get; set; }

        [JsonProperty("status")]
        public OutgoingIntegrationStatus Status { get; set; }

        [JsonProperty("integrationType")]
        public OutgoingIntegrationType IntegrationType { get; set; }

        [Required]
        [JsonProperty("formDescription")]
        public string FormDescription { get; set; }

        [Required]
        [JsonProperty("formInstructions")]
        public string FormInstructions { get; set; }

        [JsonProperty("helpLinkId")]
        public string HelpLinkId { get; set; }

        [JsonProperty("partnersTabUrl")]
        public string PartnersTabUrl { get; set; }

        /// <summary>
        /// Required only rejects null here, so an empty categories array still passes.
        /// </summary>
        [Required]
        [JsonProperty("categories")]
        public ProductIntegrationCategory[] Categories { get; set; }

        /// <summary>
        /// RequiredIfSet ties this to OutgoingIntegrations; per its error message, a product
        /// listing outgoing integrations must carry at least one feature.
        /// </summary>
        [RequiredIfSet(nameof(OutgoingIntegrations), ErrorMessage = "At least a feature is required when Product contains Outgoing Integrations")]
        [JsonProperty("features")]
        public ProductIntegrationFeature[] Features { get; set; }

        [JsonProperty("supportedProductTypes")]
        public DairyProductType[] SupportedProductTypes { get; set; }

        [JsonProperty("smallLogoUrl")]
        public string SmallLogoUrl { get; set; }

        [JsonProperty("largeLogoUrl")]
        public string LargeLogoUrl { get; set; }
    }
}
