/*
 * Data that completes a sign-up: first and last name are required, the password goes through the
 * Password attribute without Required, and language, agreement acceptance and a full AddressDto
 * are optional.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Validation;

namespace Dranovex.Api.Shared.Models.Auth {
    public class FinishSignUpDto {
        [Password]
        public string Password { get; set; }

        [Required]
        public string FirstName { get; set; }

        [Required]
        public string LastName { get; set; }

        public string Language { get; set; }

        public AgreementAcceptanceDto AgreementAcceptance { get; set; }

        public AddressDto Address { get; set; }
    }
}
