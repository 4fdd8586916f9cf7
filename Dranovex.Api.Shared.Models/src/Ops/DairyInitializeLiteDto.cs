/*
 * Smaller dairy setup input. Only the name, type and country are required. The herd code, address
 * parts, product types, owner and coordinates are all optional.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyInitializeLiteDto
    {
        [Required]
        public string DairyName { get; set; }
        [TimeZone]
        public string DairyTimeZone { get; set; }
        [Required]
        public DairyType Type { get; set; }
        public string HerdCode { get; set; }
        public string City { get; set; }
        public string StateProvince { get; set; }
        public string PostalCode { get; set; }
        [Required]
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public DairyFeedingStrategy FeedingStrategy { get; set; }
        public SupportVendorType SupportVendorType { get; set; }
        /// <summary>
        /// Nullable here, whereas DairyInitializeDto requires a non-nullable product type.
        /// </summary>
        public DairyProductType? DairyProductType { get; set; }
        public BillingProductType? BillingProductType { get; set; }
        public string SupportVendorKey { get; set; }
        public ulong? OwnerId { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        /// <summary>
        /// Latitude and longitude are nullable decimals with no range check in this class.
        /// </summary>
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
    }
}
