/*
 * Extra details sent with a Google sign-up: country and agreement acceptance are required, and
 * language is optional.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Shared.Models.Auth {
    public class GoogleSignUpDto {
        [Required]
        public string Country { get; set; }

        public string Language { get; set; }

        [Required]
        public AgreementAcceptanceDto AgreementAcceptance { get; set; }
    }
}
