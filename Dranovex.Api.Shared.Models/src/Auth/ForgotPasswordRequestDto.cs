/*
 * Requests a password reset; Email must be present and pass EmailAddress format validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Auth {
    public class ForgotPasswordRequestDto {
        [Required]
        [EmailAddress]
        public string Email { get; set; }
    }
}
