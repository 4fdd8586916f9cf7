/*
 * A test-day summary with an added percent contribution value.
 */
namespace Dranovex.Api.Shared.Models.Reporting
{
    public class BulkTankTestDaySummaryDto : TestDaySummaryDto
    {
        public decimal PercentContribution { get; set; }
    }
}
