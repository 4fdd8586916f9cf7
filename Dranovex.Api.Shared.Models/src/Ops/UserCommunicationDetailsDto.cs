/*
 * Adds PhoneNumber to the inherited minimal user identity.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class UserCommunicationDetailsDto : MinimalUserIdentityDto {
        public string PhoneNumber { get; set; }
    }
}
