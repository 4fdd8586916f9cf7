/*
 * Pairs an overhead item number with an untyped value and a tag for that value's type.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class OverheadItem
    {
        public OverheadItemNumber ItemNumber { get; set; }

        public object Value { get; set; }

        public OverheadItemValueType ValueType { get; set; }
    }
}
