/*
 * Request body for changing a password: both fields are required, and only the new password also
 * goes through the custom Password validation attribute.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;

namespace Dranovex.Api.Shared.Models.Auth {
    public class ChangePasswordDto {
        [Required]
        public string CurrentPassword { get; set; }

        [Required, Password]
        public string NewPassword { get; set; }
    }
}
