/*
 * A cow test-day record with a percent contribution and a count of high SCC test days.
 */
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Types;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class BulkTankCowTestDayDto : CowTestDayBaseDto
    {
        public decimal PercentContribution { get; set; }

        public int HighSCCTestDaysCount { get; set; }
    }
}
