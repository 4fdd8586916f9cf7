/*
 * Registration request with a required, email-formatted address that is trimmed on assignment, and
 * a language that defaults to "en".
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Auth {
    public class RegisterUserDto {
        private string _email;

        [Required(AllowEmptyStrings = false), EmailAddress]
        public string Email {
            get { return _email; }
            // Only non-blank input is trimmed, so "  abc " is stored as "abc", while null or
            // whitespace is kept unchanged and then fails Required.
            set { _email = string.IsNullOrWhiteSpace(value) ? value : value.Trim(); }
        }

        public string Language { get; set; } = "en";
    }
}
