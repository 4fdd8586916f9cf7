/*
 * Limits how many elements a list or a separator-delimited string may hold; the constructor's
 * first argument sets that limit.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Validation
{
    public class MaximumElementsAttribute : ValidationAttribute
    {
        private readonly uint _maxElements;
        private readonly char _separator;

        public MaximumElementsAttribute(uint minElements, char separator = default(char))
        {
            _maxElements = minElements;
            _separator = separator;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            // Allows to compare an array/list or a comma separated string
            IList elements = value.GetType() != typeof(string)
                ? value as IList
                : new List<string>(((string) value)?.Split(_separator));

            // A string is split on the separator, so "a,b,c" with ',' counts three; with the
            // default separator the whole string counts as one element, even when it is empty. A
            // value that is neither a string nor an IList gives null here and fails.
            return elements?.Count <= _maxElements
                ? ValidationResult.Success
                : new ValidationResult($"{_maxElements} elements is the maximum allowed");
        }
    }
}
