/*
 * Input for setting up a new dairy together with its company, herd code, support vendor, address
 * and product classification. Data annotations and the project's time zone attribute do the
 * validation.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyInitializeDto
    {
        /// <summary>
        /// Both CompanyId and CompanyName are optional here; this class does not say how the two
        /// combine.
        /// </summary>
        public ulong? CompanyId { get; set; }
        public string CompanyName { get; set; }
        [Required]
        public string DairyName { get; set; }
        public string DairyDescription { get; set; }
        /// <summary>
        /// Checked by the project's TimeZone validation attribute and not marked Required.
        /// </summary>
        [TimeZone]
        public string DairyTimeZone { get; set; }

        [Required]
        public DairyType Type { get; set; }
        [Required]
        public string HerdCode { get; set; }
        [Required]
        public SupportVendorType SupportVendorType { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        [Required]
        public string City { get; set; }
        [Required]
        public string StateProvince { get; set; }
        [Required]
        public string PostalCode { get; set; }
        [Required]
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// A string here, whereas DairyDto and DairyUpdateDto use bool; any conversion to a flag
        /// happens outside this class.
        /// </summary>
        public string IsDiscoverable { get; set; }
        public ulong? BasisDairyId { get; set; }
        [Required]
        public DairyProductType DairyProductType { get; set; }
        /// <summary>
        /// Nullable and not required, unlike DairyProductType above.
        /// </summary>
        public BillingProductType? BillingProductType { get; set; }
        public string SupportVendorKey { get; set; }
    }
}
