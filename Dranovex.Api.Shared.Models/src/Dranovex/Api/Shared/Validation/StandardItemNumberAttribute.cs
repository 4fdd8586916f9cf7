/*
 * Accepts null, blank, or a comma-separated list in which every entry names a StandardItemNumber
 * member.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Validation
{
    public class StandardItemNumberAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            var stringAux = value.ToString().ToUpper().Trim();  
            if (string.IsNullOrEmpty(stringAux)) return ValidationResult.Success;

            // Entries are matched by name after uppercasing and trimming, so numbers are not
            // accepted, and a trailing comma leaves an empty entry that fails.
            return stringAux.Split(',').All(x => Enum.IsDefined(typeof(StandardItemNumber), x.Trim())) 
                ? ValidationResult.Success 
                : new ValidationResult("Comma-separated list of standard item numbers are the only values allowed");
        }
    }
}
