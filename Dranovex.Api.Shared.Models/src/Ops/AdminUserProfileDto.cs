using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// This Data transfer object will be used by the Admin Portal to create or update existing users.
    /// </summary>
    public class AdminUserProfileDto : UserProfileDto, IDeleteableEntity
    {
        /// <summary>
        /// Specifies whether this user was deleted..
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Indicates that the users is globally enabled.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Flag indicating whether the user's email address is confirmed. If so
        /// https://docs.microsoft.com/en-us/aspnet/identity/overview/features-api/account-confirmation-and-password-recovery-with-aspnet-identity.
        /// </summary>
        public bool EmailConfirmed { get; set; }

        /// <summary>
        /// The phone number of the user user.
        /// </summary>
        public string PhoneNumber { get; set; }
    }
}
