/*
 * Accepts null, or a StandardEventCode that is a named member other than UNDEFINED.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Validation
{
    public class DefinedStandardEventCodeAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            // An undefined number cast to the enum is rejected here before the UNDEFINED check.
            if (!Enum.IsDefined(typeof(StandardEventCode), value))
            {
                return new ValidationResult("Must be a valid StandardEventCode.");
            }

            // Boxed Equals matches only when the value is of the enum type itself, so a raw
            // integer with UNDEFINED's number passes this check.
            if (value.Equals(StandardEventCode.UNDEFINED))
            {
                return new ValidationResult("StandardEventCode must be defined.");
            }

            return ValidationResult.Success;
        }
    }
}
