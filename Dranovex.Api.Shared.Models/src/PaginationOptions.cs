/*
 * Paging defaults for current page, page size and maximum page size; SectionName names their
 * configuration section.
 */
namespace Dranovex.Api.Shared.Models
{
    public class PaginationOptions
    {
        public const string SectionName = "Pagination";
        public int DefaultCurrentPage { get; set; }
        public int DefaultPageSize { get; set; }
        public int DefaultMaxPageSize { get; set; }
    }
}
