/*
 * Paged, text-filtered user search for a feature, filtered by role IDs and by pending and active
 * state.
 */
using System.Collections.Generic;

namespace Dranovex.Models.Query
{
    public class UsersByFeatureQuery : StringFilteredQuery
    {
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<ulong> RoleIds { get; set; } = new List<ulong>();

        public UsersByFeatureQuery(int pageSize, int currentPage, string find) : base(pageSize, currentPage, find)
        {
        }

        public bool IncludePending { get; set; }
        public bool IncludeActive { get; set; }
    }
}
