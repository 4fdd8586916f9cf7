/*
 * Holds only the city, state or province and country, a subset of the fields in Address.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class AddressSummary
    {
        #region Properties

        public string City { get; set; }

        public string StateProvince { get; set; }

        public string Country { get; set; }

        #endregion Properties
    }
}
