/*
 * Applies the standard required check only when another named property equals a given value;
 * otherwise any value passes.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Validation
{
    public class RequiredIfAttribute : RequiredAttribute
    {
        public RequiredIfAttribute(string propertyName, object expectedValue)
        {
            PropertyName = propertyName;
            ExpectedValue = expectedValue;
        }

        private string PropertyName { get; }
        private object ExpectedValue { get; }

        protected override ValidationResult IsValid(object value, ValidationContext context)
        {
            //get the target property
            var dependentProperty = context.ObjectType.GetProperty(PropertyName);

            //get the value of our target
            var dependentValue = dependentProperty.GetValue(context.ObjectInstance, null);

            // Equals uses the expected value's own type, so a boxed int 1 matches neither a long 1
            // nor an enum member; the expected value must have the property's exact type.
            var required = @ExpectedValue.Equals(dependentValue);
            return required ? base.IsValid(value, context) : ValidationResult.Success;
        }
    }
}
