namespace Dranovex.Models.Sorting
{
    /// <summary>
    /// Name is 0 and UpdatedAt is 1. Keep the trailing member last to keep these numbers.
    /// </summary>
    public enum DairyUserSort
    {
        Name,
        UpdatedAt,
        /// <summary>
        /// Sort by the last role that was given to this user
        /// </summary>
        LastCreatedRoleAssignment,
    }
}
