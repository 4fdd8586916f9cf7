/*
 * Paged herd change query with optional filters on date, change groups, user IDs, change status
 * and pen.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Models.Query
{
    public class HerdChangeQuery : PaginationQuery
    {
        public HerdChangeQuery(int pageSize, int currentPage) : base(pageSize, currentPage)
        {
        }
        public DateTimeOffset? Date { get; set; }
        /// <summary>
        /// These lists have no initializer, so they stay null unless assigned.
        /// </summary>
        public IList<HerdChangeGroup> HerdChangeGroups { get; set; }
        public IList<ulong> Users { get; set; }
        public ChangeStatus? ChangeStatus { get; set; }
        public ulong? PenId { get; set; }
    }
}
