/*
 * Counts of zone integration queue dispatches, table changes and failures; Date is held as a
 * string, not a date type.
 */
namespace Dranovex.Api.Shared.Models.Reporting
{
    public class ZoneIntegrationQueueHistorySummaryDto
    {
        public string Date { get; set; }

        public int DispatchCount { get; set; }

        public int TableChangeCount { get; set; }

        public int FailCount { get; set; }
    }
}
