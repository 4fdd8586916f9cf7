/*
 * Validates that a value's trimmed text parses as a date: in the fixed format given to the
 * constructor, or, when no format is given, in any form the default parser accepts. Null and blank
 * values pass.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Dranovex.Api.Shared.Validation
{
    public class DateFormatAttribute : ValidationAttribute
    {
        private readonly string _validFormat;

        public DateFormatAttribute(string format = "")
        {
            _validFormat = format;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            // Non-string values are checked through their ToString text.
            var dateValue = value.ToString().Trim();
            if (string.IsNullOrEmpty(dateValue)) return ValidationResult.Success;

            if (!string.IsNullOrEmpty(_validFormat))
            {
                // Exact parsing uses the invariant culture, so any month or day names must be in
                // English.
                var validDate = DateTime.TryParseExact(dateValue, _validFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out var dt);
                return !validDate ? new ValidationResult($"Date format {_validFormat} is the only format available") : ValidationResult.Success;
            }

            // Without a format, parsing follows the current culture.
            var dateTimeExists = DateTime.TryParse(dateValue, out _);
            return !dateTimeExists
                ? new ValidationResult("Date formats are the only format availables")
                : ValidationResult.Success;
        }
    }
}
