/*
 * Describes a vendor integration as read back. It includes access levels, configuration, command
 * aliases, usage plan, allowed address range, flags and the number of connected dairies.
 */
using System;
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class VendorIntegrationDto {
        public ulong Id { get; set; }
        public ulong CompanyId { get; set; }
        public string VendorIntegrationName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Only the key's id is held here, not the key itself.
        /// </summary>
        public string AwsApiKeyId { get; set; }
        public DairyAccessLevel DairyAccessLevel { get; set; }
        public ApiAccessLevel ApiAccessLevel { get; set; }
        public DomainType DomainType { get; set; }
        public VendorIntegrationConfiguration Configuration { get; set; }
        public IList<CommandDefinitionDto> CommandAliases { get; set; }
        /// <summary>
        /// UsagePlan is the whole plan object, whereas the upsert shape sends only UsagePlanId.
        /// </summary>
        public VendorUsagePlanDto UsagePlan { get; set; }
        /// <summary>
        /// The allowed range is two plain strings, and this type does no parsing or checking of
        /// them.
        /// </summary>
        public string AllowedIpAddressRangeStart { get; set; }
        public string AllowedIpAddressRangeEnd { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public bool IsVisible { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsDeleted { get; set; }
        public string Email { get; set; }
        public int ConnectedDairiesCount { get; set; }
    }
}
