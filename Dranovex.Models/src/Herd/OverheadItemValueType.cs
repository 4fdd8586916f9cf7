/*
 * Value kinds for overhead items, from Undefined at 0 to Boolean at 6.
 */
namespace Dranovex.Models.Herd
{
    public enum OverheadItemValueType
    {
        Undefined,
        Date,
        Time,
        Integer,
        Float,
        String,
        Boolean
    }
}
