using System.Collections.Generic;

namespace Dranovex.Models
{
    /// <summary>
    /// One page of a longer result.
    /// </summary>
    public class PaginatedResult<T>
    {
        public IList<T> Items { get; set; }

        public int Page { get; set; }

        public int PageSize { get; set; }

        public int TotalItems { get; set; }
    }
}
