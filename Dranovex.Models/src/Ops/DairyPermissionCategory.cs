/*
 * Dairy permission areas, numbered from zero with Dairy first.
 */
namespace Dranovex.Models.Ops
{
    public enum DairyPermissionCategory
    {
        Dairy = 0,
        Herd = 1,
        Feed = 2,
        Parlor = 3,
        WeighComp = 4
    }
}
