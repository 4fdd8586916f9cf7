/*
 * Paged, text-filtered query for dashboard definitions, with a flag to include disabled ones.
 */
namespace Dranovex.Models.Query
{
    public class DashboardDefinitionQuery : StringFilteredQuery
    {
        /// <summary>
        /// This overload leaves IncludeDisabled at false, the default for bool.
        /// </summary>
        public DashboardDefinitionQuery(int pageSize, int currentPage, string find) : base(pageSize, currentPage, find)
        {
        }

        public DashboardDefinitionQuery(int pageSize, int currentPage, string find, bool includeDisabled) : base(pageSize, currentPage, find)
        {
            IncludeDisabled = includeDisabled;
        }
        public bool IncludeDisabled { get; set; }
    }
}
