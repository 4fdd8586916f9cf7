/*
 * Query holding an optional number of days back for a test-day SCC distribution.
 */
namespace Dranovex.Api.Shared.Models.Reporting;

public class TestDaySccDistributionQueryDto
{
    public int? DaysBack { get; set; }
}
