/*
 * Holds the editable user profile fields on top of the minimal user identity.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserProfileUpdateDto : MinimalUserIdentityDto {
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
        /// <summary>
        /// Units, IsDiscoverable and UserType are value types, so when absent they take defaults
        /// such as false or the zero enum value rather than null.
        /// </summary>
        [Required]
        public MeasurementSystemType Units { get; set; }
        public string DecimalFormat { get; set; }
        public string AboutMe { get; set; }
        [Required]
        public bool IsDiscoverable { get; set; }
        [Required]
        public UserType UserType { get; set; }
    }
}
