using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// The agreement acceptance
    /// </summary>
    public class AgreementAcceptanceDto
    {
        /// <summary>
        /// Gets or sets the terms accepted.
        /// </summary>
        public bool TermsAccepted { get; set; } = true;

        /// <summary>
        /// Gets or sets the end user subscription accepted.
        /// </summary>
        [Range(typeof(bool), "true", "true", ErrorMessage = "EUSA needs to be accepted.")]
        public bool EndUserSubscriptionAccepted { get; set; }

        /// <summary>
        /// Gets or sets the privacy policy accepted.
        /// </summary>
        [Range(typeof(bool), "true", "true", ErrorMessage = "Privacy policy needs to be accepted.")]
        public bool PrivacyPolicyAccepted { get; set; }

        /// <summary>
        /// Gets a value indicating whether this agreement is accepted.
        /// </summary>
        public bool IsAgreementAccepted => EndUserSubscriptionAccepted && PrivacyPolicyAccepted && TermsAccepted;
    }
}
