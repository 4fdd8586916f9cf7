/*
 * Turns the herd enrollment filter into a URL query string containing only the bounds that are
 * set; born bounds are typed offsets formatted and escaped here, while entry bounds are strings
 * checked by DateFormat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Api.Shared.Validation;

namespace Dranovex.Api.Shared.Models
{
    /// <summary>
    /// Herd enrollment filter; the entry dates are strings checked by DateFormat.
    /// </summary>
    public class HerdEnrollmentQueryConditionsDto
    {
        public DateTimeOffset? BornMinimumDate { get; set; }
        public DateTimeOffset? BornMaximumDate { get; set; }

        [DateFormat("")]
        public string EntryMinimumDate { get; set; }
        [DateFormat("")]
        public string EntryMaximumDate { get; set; }

        public string AsQueryString()
        {
            // The entry dates are sent as given, without escaping.
            var entryMinimumDate = !string.IsNullOrEmpty(EntryMinimumDate) ? $"entryMinimumDate={EntryMinimumDate}" : string.Empty;
            var entryMaximumDate = !string.IsNullOrEmpty(EntryMaximumDate) ? $"entryMaximumDate={EntryMaximumDate}" : string.Empty;
            // The round-trip "o" format includes the offset, and escaping keeps its '+' from being
            // read as a space, so +02:00 is sent as %2B02%3A00.
            var bornMinimumDate = BornMinimumDate != null ? $@"bornMinimumDate={Uri.EscapeDataString(BornMinimumDate?.ToString("o"))}" : string.Empty;
            var bornMaximumDate = BornMaximumDate != null ? $@"bornMaximumDate={Uri.EscapeDataString(BornMaximumDate?.ToString("o"))}" : string.Empty;
            // The order is fixed: entry maximum, entry minimum, born maximum, born minimum; with
            // no bounds set the result is an empty string.
            IEnumerable<string> parameters = new[] { 
                entryMaximumDate, entryMinimumDate, bornMaximumDate, bornMinimumDate }; 
            // Blank entries are dropped.
            return string.Join("&", parameters.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }
}
