/*
 * Pairs a display label with a value of any type for one choice.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class ChoiceDefinition
    {
        #region Properties

        public string Label { get; set; }

        public object Value { get; set; }

        #endregion //Properties
    }
}
