/*
 * Sets a new password, which must be present and pass the Password attribute.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;

namespace Dranovex.Api.Shared.Models.Auth {
    public class NewPasswordDto {
        [Required, Password]
        public string Password { get; set; }
    }
}
