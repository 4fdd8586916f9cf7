/*
 * Base for paged queries: page size and current page, set once by the constructor and read-only
 * afterwards.
 */
namespace Dranovex.Models.Query
{
    public class PaginationQuery
    {
        public PaginationQuery(int pageSize, int currentPage)
        {
            PageSize = pageSize;
            CurrentPage = currentPage;
        }

        public int PageSize { get; }
        public int CurrentPage { get; }
    }
}
