/*
 * Wraps an address summary and builds a one-line city and state label once, at construction.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class AddresSummaryViewModel
    {
        public AddresSummaryViewModel(AddressSummary address)
        {
            Address = address;

            // A blank city gives an empty label even when a state is set; City "Austin" with
            // StateProvince "TX" gives "Austin, TX", and with a blank state just "Austin".
            if (string.IsNullOrWhiteSpace(address.City))
            {
                CityAndState = string.Empty;
            }
            else
            {
                CityAndState = string.IsNullOrWhiteSpace(address.StateProvince)
                    ? address.City
                    : $"{address.City}, {address.StateProvince}";
            }
        }

        public AddressSummary Address { get; }

        public string CityAndState { get; }
    }
}
