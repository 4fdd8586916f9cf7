/*
 * Gives the base limits for an entered item: whether it is required, a default, minimum and
 * maximum values, and length bounds.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class ItemConstraints
    {
        public bool IsRequired { get; set; }

        public object DefaultValue { get; set; }

        public object MinimumValue { get; set; }

        public object MaximumValue { get; set; }

        public int MinimumLength { get; set; }

        public int MaximumLength { get; set; }
    }
}
