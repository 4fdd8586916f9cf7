/*
 * Accepts null, blank, or trimmed text made only of digits.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Dranovex.Api.Shared.Validation
{
    public class PhoneNumberAttribute : ValidationAttribute
    {
        /// <summary>
        /// The optional group lets an empty string match, and \d also matches non-ASCII Unicode
        /// digits.
        /// </summary>
        private readonly Regex regex = new Regex("^(\\d+)?$");

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            var phoneNumberValue = value.ToString().Trim();
            if (string.IsNullOrEmpty(phoneNumberValue)) return ValidationResult.Success;

            // Spaces, dashes, parentheses and a leading plus all fail, so "12 34" is rejected.
            return regex.IsMatch(phoneNumberValue)
                ? ValidationResult.Success
                : new ValidationResult("Invalid phone number.");
        }
    }
}
