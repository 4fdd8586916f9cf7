/*
 * Feed pen query options: an optional feeding-enabled filter, whether to include daily history,
 * and an optional zoned date range for that history.
 */
using System;

namespace Dranovex.Models.Query
{
    public class FeedPenQuery
    {
        public bool? IsEnabledForFeeding { get; set; }
        public bool IncludeDailyHistory { get; set; }
        
        public DateTimeOffset? DailyHistoryFromDateZoned { get; set; }
        public DateTimeOffset? DailyHistoryToDateZoned { get; set; }
    }
}
