/*
 * Builds a feed pen query string with no base part. Each fragment is appended with a leading
 * ampersand, and the first one is trimmed at the end.
 */
using System.Text;

namespace Dranovex.Api.Shared.Models
{
    public class FeedPenQueryDto
    {
        public bool? IsEnabledForFeeding { get; set; }

        public bool? IncludePenDailyHistory { get; set; }

        public int? PenDailyHistoryNumberOfDays { get; set; }

        public string AsQueryString()
        {
            StringBuilder queryString = new StringBuilder();
            if (IsEnabledForFeeding != null)
            {
                // The key is isEnabled, not the property name.
                queryString.Append($"&isEnabled={IsEnabledForFeeding}");
            }

            if (IncludePenDailyHistory != null)
            {
                queryString.Append($"&includePenDailyHistory={IncludePenDailyHistory}");

                // The day count is sent only when history is requested as true and the count is
                // positive. For example, false with 7 days gives only
                // includePenDailyHistory=False.
                if (IncludePenDailyHistory.Value)
                {
                    if (PenDailyHistoryNumberOfDays != null)
                    {
                        if (PenDailyHistoryNumberOfDays.Value > 0)
                        {
                            queryString.Append($"&penDailyHistoryNumberOfDays={PenDailyHistoryNumberOfDays}");
                        }
                    }
                }
            }
            // The result is an empty string when no filter is set.
            return queryString.ToString().TrimStart('&');
        }
    }
}
