/*
 * Test day summary query scoped to a single pen through a non-nullable pen ID.
 */
namespace Dranovex.Models.Query
{
    public class TestDaySummaryByPenQuery : TestDaySummaryQuery
    {
        public ulong PenId { get; set; }
    }
}
