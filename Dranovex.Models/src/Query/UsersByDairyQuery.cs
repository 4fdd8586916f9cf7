/*
 * Paged, text-filtered user search for a dairy that can exclude users by ID and include dairy
 * roles or filter by one.
 */
namespace Dranovex.Models.Query
{
    public class UsersByDairyQuery : StringFilteredQuery
    {
        /// <summary>
        /// Empty array by default, not null.
        /// </summary>
        public ulong[] ExcludedUsers { get; set; } = new ulong[]{};
        
        public UsersByDairyQuery(int pageSize, int currentPage, string find) : base(pageSize, currentPage, find)
        {
        }
        public bool IncludeDairyRoles { get; set; } 
        public ulong? DairyRoleId { get; set; }
    }
}
