/*
 * Test day summary query scoped to a single zone through a non-nullable zone ID.
 */
namespace Dranovex.Models.Query
{
    public class TestDaySummaryByZoneQuery : TestDaySummaryQuery
    {
        public ulong ZoneId { get; set; }
    }
}
