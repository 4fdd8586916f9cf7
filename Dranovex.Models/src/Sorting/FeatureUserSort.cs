/*
 * Sort keys for feature users; an unset value means Email, which is zero.
 */
namespace Dranovex.Models.Sorting
{
    public enum FeatureUserSort
    {
        Email,
        Status,
        Role
    }
}
