/*
 * Dairy-level test day summary query that adds an optional pen, a lactation group and an optional
 * number of days back.
 */
namespace Dranovex.Models.Query
{
    public class TestDaySummaryByDairyQuery : TestDaySummaryQuery
    {
        public ulong? PenId { get; set; }
        public int LactationGroup { get; set; }

        public int? DaysBack { get; set; }
    }
}
