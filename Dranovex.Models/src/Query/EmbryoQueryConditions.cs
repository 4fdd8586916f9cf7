/*
 * Paged embryo query with an optional transfer date range and lists of integer codes for grade,
 * stage, storage, recovery type and method.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Models.Query
{
    public class EmbryoQueryConditions : PaginationQuery
    {
        /// <summary>
        /// Every filter argument defaults to null, so new EmbryoQueryConditions(20, 1) requests
        /// page 1 with a page size of 20 and no filters set; any lists passed in are assigned
        /// directly and not copied.
        /// </summary>
        public EmbryoQueryConditions(int pageSize, int currentPage,
            DateTimeOffset? fromTransferDate = null,
            DateTimeOffset? toTransferDate = null,
            List<int> grade = null,
            List<int> stage = null,
            List<int> storage = null,
            List<int> recoveryType = null,
            List<int> method = null) : base(pageSize, currentPage)
        {
            FromTransferDate = fromTransferDate;
            ToTransferDate = toTransferDate;
            Grade = grade;
            Stage = stage;
            Storage = storage;
            RecoveryType = recoveryType;
            Method = method;
        }

        /// <summary>
        /// The two ends of the range are separate nullable values, so either one can be left null.
        /// </summary>
        public DateTimeOffset? FromTransferDate { get; set; }
        public DateTimeOffset? ToTransferDate { get; set; }
        public List<int> Grade { get; set; }
        public List<int> Stage { get; set; }
        public List<int> Storage { get; set; }
        public List<int> RecoveryType { get; set; }
        public List<int> Method { get; set; }
    }
}
