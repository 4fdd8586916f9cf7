/*
 * Describes a rule on one item: an operator string applied to a value of any type, with text for
 * display.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class ConstraintDefinition
    {
        #region Properties

        public int ItemNumber { get; set; }

        public string Operator { get; set; }

        public object Value { get; set; }

        public string DisplayValue { get; set; }

        #endregion //Properties
    }
}
