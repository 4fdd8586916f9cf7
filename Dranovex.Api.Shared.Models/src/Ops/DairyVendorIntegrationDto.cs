/*
 * Vendor integration installed on a dairy: the integration and company, configuration as a raw
 * string, the effective access level, timestamps, installer and a functional flag.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyVendorIntegrationDto
    {
        public ulong DairyId { get; set; }
        public ulong VendorIntegrationId { get; set; }
        public string VendorIntegrationName { get; set; }
        public ulong CompanyId { get; set; }
        public string Configuration { get; set; }
        public DairyAccessLevel EffectiveDairyAccessLevel { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        /// <summary>
        /// Nullable, so an integration may have no recorded installer id.
        /// </summary>
        public ulong? InstalledByUserId { get; set; }
        public string InstalledBy { get; set; }
        public bool IsFunctional { get; set; }
    }
}
