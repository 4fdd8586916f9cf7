/*
 * Requires at least the constructor's count of elements in a list or a separator-delimited string;
 * null passes.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Validation
{
    public class MinimumElementsAttribute : ValidationAttribute
    {
        private readonly uint _minElements;
        private readonly char _separator;

        public MinimumElementsAttribute(uint minElements, char separator = default(char))
        {
            _minElements = minElements;
            _separator = separator;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            // Allows to compare an array/list or a comma separated string
            IList elements = value.GetType() != typeof(string)
                ? value as IList
                : new List<string>(((string) value)?.Split(_separator));

            // An empty string split on any separator still yields one empty element, so it meets a
            // minimum of one. A value that is neither a string nor an IList gives null here and
            // fails.
            return elements?.Count >= _minElements
                ? ValidationResult.Success
                : new ValidationResult($"At least {_minElements} element is required");
        }
    }
}
