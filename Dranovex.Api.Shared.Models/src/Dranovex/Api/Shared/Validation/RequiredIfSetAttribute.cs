/*
 * Applies the standard required check only when another named property is non-null.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Validation
{
    public class RequiredIfSetAttribute : RequiredAttribute
    {
        public RequiredIfSetAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        private string PropertyName { get; }

        protected override ValidationResult IsValid(object value, ValidationContext context)
        {
            //get the target property
            var dependentValue = context.ObjectType.GetProperty(PropertyName).GetValue(context.ObjectInstance, null);

            // A non-nullable value-type property is never null, so for one the check always
            // applies; a misspelled name makes GetProperty return null and throws.
            return dependentValue != null
                ? base.IsValid(value, context)
                : ValidationResult.Success;
        }
    }
}
