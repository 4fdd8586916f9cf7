/*
 * Compares test day performance across the current test, the previous test and the test a year
 * earlier, plus a list of groups.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class TestDaySummaryPerformanceDto
    {
        public TestDayPerformanceDto CurrentTest { get; set; }

        public TestDayPerformanceDto PreviousTest { get; set; }

        public TestDayPerformanceDto PreviousYearTest { get; set; }

        public IList<TestDayPerformanceDto> PerformanceGroups { get; set; }
    }
}
