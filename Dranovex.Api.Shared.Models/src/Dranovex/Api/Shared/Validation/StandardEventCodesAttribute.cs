/*
 * Accepts null, blank, or a comma-separated list in which every entry names a StandardEventCode
 * member.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Validation
{
    public class StandardEventCodesAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            var stringAux = value.ToString().ToUpper().Trim();  
            if (string.IsNullOrEmpty(stringAux)) return ValidationResult.Success;

            // Entries are matched by name after uppercasing and trimming, so numbers are not
            // accepted, and an empty entry such as the one in "A,,B" fails. UNDEFINED is allowed
            // here.
            return stringAux.Split(',').All(x => Enum.IsDefined(typeof(StandardEventCode), x.Trim())) 
                   ? ValidationResult.Success 
                   : new ValidationResult("Comma-separated list of code events are the only values allowed");
        }
    }
}
