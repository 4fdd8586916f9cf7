/*
 * One page of items with its paging counts.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models
{
    public class QueryResultDto<T>
    {
        public IList<T> Items { get; set; }

        public int PageSize { get; set; }

        public int CurrentPage { get; set; }

        /// <summary>
        /// Rounds up, so 45 items at page size 20 give 3 pages; a page size of zero or less gives 0
        /// and avoids dividing by zero.
        /// </summary>
        public int TotalPages => PageSize > 0 ? (int)Math.Ceiling(((double)TotalItems) / (double)PageSize) : 0;

        public int TotalItems { get; set; }
    }
}
