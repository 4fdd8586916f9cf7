/*
 * Lighter sign-up completion: here the password is both required and checked by the Password
 * attribute, while the names, language, agreement acceptance and an AddressLiteCreateDto address
 * carry no validation.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Validation;

namespace Dranovex.Api.Shared.Models.Auth {
    public class FinishSignUpLiteDto {
        [Password, Required]
        public string Password { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Language { get; set; }

        public AgreementAcceptanceDto AgreementAcceptance { get; set; }

        public AddressLiteCreateDto Address { get; set; }
    }
}
