/*
 * Paged, text-filtered dairy query that adds an optional product type.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Models.Query
{
    public class DairyFilteredQuery: StringFilteredQuery
    {
        public DairyFilteredQuery(int pageSize, int currentPage, string find, DairyProductType? productType) : base(pageSize, currentPage, find)
        {
            ProductType = productType;
        }
        
        /// <summary>
        /// Get-only, so the product type is fixed once the query is constructed.
        /// </summary>
        public DairyProductType? ProductType { get; }
    }
}
