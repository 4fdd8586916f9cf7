/*
 * Create-or-update body for a dairy vendor integration.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyVendorIntegrationUpsertDto
    {
        [Required]
        public ulong? VendorIntegrationId { get; set; }

        /// <summary>
        /// A raw string checked by the project's JsonObject validation attribute.
        /// </summary>
        [JsonObject]
        public string Configuration { get; set; }
    }
}
