/*
 * Paginated query for milking history, optionally narrowed by lactation and a from date.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class MilkingHistoryQueryDto : PaginationQueryDto
    {
        public byte? Lactation { get; set; }
        public DateTime? FromDate { get; set; }
    }
}
