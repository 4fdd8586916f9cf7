/*
 * Paged protocol template query with nullable flags for disabled and deleted templates and an
 * optional protocol type held as an int.
 */
namespace Dranovex.Models.Query
{
    public class ProtocolTemplateQuery : PaginationQuery
    {
        public ProtocolTemplateQuery(int pageSize, int currentPage) : base(pageSize, currentPage)
        {
        }
        public bool? IncludeDisabled { get; set; }
        public bool? IncludeDeleted { get; set; }
        public int? ProtocolType { get; set; }
    }
}
