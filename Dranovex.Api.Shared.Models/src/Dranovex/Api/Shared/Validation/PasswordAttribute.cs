/*
 * Enforces a minimum password strength on the trimmed text; null and blank values pass.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Dranovex.Api.Shared.Validation
{
    public class PasswordAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            var passwordValue = value.ToString().Trim();
            if (string.IsNullOrEmpty(passwordValue)) return ValidationResult.Success;

            const int minimumLength = 6;
            // Needs at least six characters plus an ASCII uppercase letter, a lowercase letter and
            // a digit: "abc123" fails for lack of an uppercase letter, while "Abc123" passes.
            // Symbols are neither required nor rejected.
            return passwordValue.Length < minimumLength
                   || !Regex.IsMatch(passwordValue, "[A-Z]")
                   || !Regex.IsMatch(passwordValue, "[a-z]")
                   || !Regex.IsMatch(passwordValue, "[0-9]")
                ? new ValidationResult("Password does not meet minimum requirements")
                : ValidationResult.Success;
        }
    }
}
