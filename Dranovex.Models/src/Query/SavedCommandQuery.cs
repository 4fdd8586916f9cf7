/*
 * Paged saved command query with an optional starts-with text filter.
 */
namespace Dranovex.Models.Query
{
    public class SavedCommandQuery : PaginationQuery
    {
        public SavedCommandQuery(int pageSize, int currentPage) : base(pageSize, currentPage)
        {
        }
        public string StartsWith { get; set; }
    }
}
