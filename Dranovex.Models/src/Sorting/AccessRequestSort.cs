/*
 * Sort keys for access requests; an unset value means Name, which is zero.
 */
namespace Dranovex.Models.Sorting
{
    public enum AccessRequestSort
    {
        Name,
        Roles,
        Status,
        CreatedAt,
        UpdatedAt,
        EmailSentAt
    }
}
