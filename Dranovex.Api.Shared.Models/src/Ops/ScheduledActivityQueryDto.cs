/*
 * Holds the date range and deleted flag for listing scheduled activities, and renders them as a
 * query string.
 */
using Newtonsoft.Json;
using System;

namespace Dranovex.Api.Shared.Models.Ops {
    public class ScheduledActivityQueryDto {
        public DateTimeOffset? From { get; set; }
        public DateTimeOffset? To { get; set; }
        public bool IncludeDeleted { get; set; }

        /// <summary>
        /// Joins three segments with &amp;. An unset bound leaves its segment empty, dates use the
        /// round-trip "o" format escaped by Uri.EscapeDataString, and the bool prints as True or
        /// False. With neither bound set the result is "&amp;&amp;IncludeDeleted=False".
        /// </summary>
        public virtual string AsQueryString()
            => string.Format(
                    "{0}&{1}&{2}={3}",
                    From.HasValue ? $"{nameof(From)}={Uri.EscapeDataString(From.Value.ToString("o"))}" : string.Empty,
                    To.HasValue ? $"{nameof(To)}={Uri.EscapeDataString(To.Value.ToString("o"))}" : string.Empty,
                    nameof(IncludeDeleted), IncludeDeleted);
    }
}
