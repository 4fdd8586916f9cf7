/*
 * Input for creating or updating a vendor integration.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class VendorIntegrationUpsertDto {
        /// <summary>
        /// Required with AllowEmptyStrings false rejects both null and empty names, and UsagePlanId
        /// gets the same check.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string VendorIntegrationName { get; set; }
        public string Description { get; set; }
        [Required]
        public DairyAccessLevel DairyAccessLevel { get; set; }
        public ApiAccessLevel ApiAccessLevel { get; set; }
        [Required]
        public DomainType DomainType { get; set; }
        /// <summary>
        /// Id, CompanyId, AwsApiKeyId, timestamps and the dairy count are absent, so none of them
        /// can be set through this shape.
        /// </summary>
        public VendorIntegrationConfiguration Configuration { get; set; }
        public IList<CommandDefinitionDto> CommandAliases { get; set; }
        public string AllowedIpAddressRangeStart { get; set; }
        public string AllowedIpAddressRangeEnd { get; set; }
        public bool IsVisible { get; set; }
        public bool IsEnabled { get; set; }
        [Required(AllowEmptyStrings = false)]
        public string UsagePlanId { get; set; }
        public string Email { get; set; }
    }
}
