/*
 * Holds one typed address: two street lines, city, state or province, country and postal code,
 * along with a phone number, an email and a URL, all kept as plain strings.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Data.Entities
{
    public class Address
    {
        #region Properties

        public AddressType AddressType { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string StateProvince { get; set; }

        public string Country { get; set; }

        public string PostalCode { get; set; }

        public string PhoneNumber { get; set; }

        public string Email { get; set; }

        public string Url { get; set; }

        #endregion Properties
    }
}
