/*
 * Builds the query string for an event lookup. The event codes go into one comma-separated,
 * escaped value. The two boolean flags are always sent, and the lactation and since-date filters
 * are sent only when set. Blank fragments are dropped before the ampersand join.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    public class EventsQueryConditionsDto
    {
        public List<StandardEventCode> EventCodes { get; set; } = new List<StandardEventCode>();

        public bool IncludeProtocolPlans { get; set; }

        public bool AllLactations { get; set; }

        public byte? Lactation { get; set; }

        public DateTimeOffset? SinceDate { get; set; }

        public string AsQueryString()
        {
            // The codes are joined first and then escaped as a whole, so the commas become %2C. A
            // null list and an empty list both leave out the eventCodes key.
            string eventCodes = EventCodes != null && EventCodes.Any() ? 
                $@"eventCodes={Uri.EscapeDataString(String.Join(",", EventCodes))}" : string.Empty;
            // Booleans are written as True or False, and both flags are sent even when false.
            string includeProtocolPlans = $"includeProtocolPlans={IncludeProtocolPlans}";
            string allLactations = $"allLactations={AllLactations}";
            string lactations = Lactation != null ? $"lactation={Lactation}" : string.Empty;
            // The round-trip date contains colons and possibly a plus sign, so it is escaped.
            string sinceDate = SinceDate != null ? $@"sinceDate={Uri.EscapeDataString(SinceDate?.ToString("o"))}" : string.Empty;
            
            IEnumerable<string> parms = new[] {
                eventCodes, includeProtocolPlans, allLactations, lactations, sinceDate
            };
            return String.Join("&", parms.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }
}
