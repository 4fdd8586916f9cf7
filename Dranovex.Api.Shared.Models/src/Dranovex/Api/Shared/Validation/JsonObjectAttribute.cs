/*
 * Accepts null, blank, or text that parses as a JSON object.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dranovex.Api.Shared.Validation
{
    public class JsonObjectAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            var jsonValue = value.ToString().Trim();
            if (string.IsNullOrEmpty(jsonValue)) return ValidationResult.Success;

            try
            {
                // Valid JSON that is not an object, such as [1], also throws JsonReaderException
                // and fails; other exception types are not caught here.
                JObject.Parse(jsonValue);
                return ValidationResult.Success;
            }
            catch (JsonReaderException)
            {
                return new ValidationResult("Invalid JSON.");
            }
        }
    }
}
