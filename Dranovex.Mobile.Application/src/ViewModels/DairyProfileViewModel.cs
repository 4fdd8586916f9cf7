/*
 * Holds a DairyProfile and its image bytes for the dairy info screen, builds an address view model
 * from the profile's country, state/province and city, and exposes the type and supported vendor
 * as text.
 */
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class DairyProfileViewModel
    {
        public DairyProfileViewModel(DairyProfile profile, byte[] image)
        {
            Model = profile;
            Address =  new AddresSummaryViewModel(new AddressSummary
            {
                Country = profile.Country,
                StateProvince = profile.StateProvince,
                City = profile.City
            });
            Image = image;
        }

        public DairyProfile Model { get; }
        public string Type => Model.Type.ToDescriptiveName();
        public AddresSummaryViewModel Address { get; }
        public string SupportedVendor => Model.SupportVendorType.ToString();

        public byte[] Image { get; }
    }
}
