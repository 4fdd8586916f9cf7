/*
 * Sort keys for dashboards; an unset value means CreationDate, which is zero.
 */
namespace Dranovex.Models.Sorting
{
    public enum DashboardSort
    {
        CreationDate,
        ModificationDate,
        Title,
        Index
    }
}
