/*
 * Sort keys for dairy cows; an unset value means Id, which is zero.
 */
namespace Dranovex.Models.Sorting
{
    public enum DairyCowSort
    {
        Id,
        CowNumber
    }
}
