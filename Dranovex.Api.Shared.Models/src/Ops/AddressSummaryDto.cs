using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Location-only view of an address for list displays. It carries no street, postal code,
    /// contacts or coordinates.
    /// </summary>
    public class AddressSummaryDto
    {
        /// <summary>
        /// The name of the city where the resource (company/dairy/etc.) is located.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// The name of the state or province where the resource (company/dairy/etc.) is located.
        /// </summary>
        public string StateProvince { get; set; }

        /// <summary>
        /// The country where the resource (company/dairy/etc.) is located.
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Country code based on ISO3166-1
        /// </summary>
        public string CountryCode { get; set; }
    }
}
