/*
 * A collection of benchmark rows plus the query object from the Herd namespace tied to it.
 */
namespace Dranovex.Api.Shared.Models.Reporting;

public class TestDayBenchmarkDto : CollectionDto<TestDaySummaryBenchmarkDto>
{
    public Herd.TestDayBenchmarkQueryDto Query { get; set; }
}
