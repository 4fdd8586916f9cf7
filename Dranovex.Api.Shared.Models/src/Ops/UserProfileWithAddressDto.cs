/*
 * Adds an address summary to the full user profile.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class UserProfileWithAddressDto : UserProfileDto {
        public AddressSummaryDto Address { get; set; }
    }
}
