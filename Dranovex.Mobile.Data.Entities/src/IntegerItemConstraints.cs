/*
 * Adds int MinimumValue and MaximumValue, which hide the object-typed members of ItemConstraints.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class IntegerItemConstraints : ItemConstraints
    {
        public int MinimumValue { get; set; }
        public int MaximumValue { get; set; }
    }
}
