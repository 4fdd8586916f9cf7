/*
 * Abstract base for test day summary queries: a dairy ID, a flag to break results down by
 * lactation group, and an optional date range.
 */
using System;

namespace Dranovex.Models.Query
{
    public abstract class TestDaySummaryQuery
    {
        public ulong DairyId { get; set; }
        public bool BreakdownByLactationGroup { get; set; }
        public DateTimeOffset? From { get; set; }
        public DateTimeOffset? To { get; set; }
    }
}
