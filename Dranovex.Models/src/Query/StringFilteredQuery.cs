/*
 * Adds a read-only search string to paging; derived queries pass it through their constructors.
 */
namespace Dranovex.Models.Query
{
    public class StringFilteredQuery : PaginationQuery
    {
        public StringFilteredQuery(int pageSize, int currentPage, string find) : base(pageSize, currentPage)
        {
            Find = find;
        }
        
        public string Find { get; }
    }
}
