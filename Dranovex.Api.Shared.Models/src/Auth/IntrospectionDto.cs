/*
 * Carries a token to introspect; Required with AllowEmptyStrings false rejects null, empty and
 * whitespace-only values.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Auth {
    public class IntrospectionDto {
        [Required(AllowEmptyStrings = false)]
        public string Token { get; set; }
    }
}
