/*
 * Adds MinimumLength and MaximumLength, which hide the members of the same name in
 * ItemConstraints.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class StringItemConstraints : ItemConstraints
    {
        public int MinimumLength { get; set; }
        public int MaximumLength { get; set; }
    }
}
