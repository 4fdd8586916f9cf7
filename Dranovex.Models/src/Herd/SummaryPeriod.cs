/*
 * Picks the span a summary covers, the last week or month.
 */
namespace Dranovex.Models.Herd
{
    public enum SummaryPeriod
    {
        LastWeek = 1,        
        LastMonth = 2
    }
}
