/*
 * Sort direction; because Descending is zero, an unset value means Descending.
 */
namespace Dranovex.Models.Sorting
{
    public enum SortingOrder
    {
        Ascending = 1,
        Descending = 0
    }
}
