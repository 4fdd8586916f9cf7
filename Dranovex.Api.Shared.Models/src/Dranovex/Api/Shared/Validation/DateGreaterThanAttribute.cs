/*
 * Checks that a DateTimeOffset property is strictly later than another property of the same
 * object, which it finds by name through reflection; a null checked value passes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Validation
{
    public class DateGreaterThanAttribute : ValidationAttribute
    {
        public DateGreaterThanAttribute(string dateToCompareToFieldName)
        {
            DateToCompareToFieldName = dateToCompareToFieldName;
        }

        private string DateToCompareToFieldName { get; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            var currentValue = (DateTimeOffset)value;

            var firstDateProperty = validationContext.ObjectType.GetProperty(DateToCompareToFieldName);
            // The named property must exist and hold a non-null DateTimeOffset; otherwise the
            // lookup or the unboxing throws instead of failing validation.
            var secondDateValue = (DateTimeOffset)firstDateProperty.GetValue(validationContext.ObjectInstance, null);

            // Equal values fail, since only a strictly later date passes.
            return currentValue <= secondDateValue
                ? new ValidationResult("Date must be later than " + DateToCompareToFieldName)
                : ValidationResult.Success;
        }
    }
}
