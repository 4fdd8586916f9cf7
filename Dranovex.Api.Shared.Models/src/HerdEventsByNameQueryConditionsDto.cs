using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Shared.Models
{
    /// <summary>
    /// Filter for herd events looked up by name. Its AsQueryString turns the set filters into a URL
    /// query string.
    /// </summary>
    public class HerdEventsByNameQueryConditionsDto
    {
        /// <summary>
        /// Builds the query string from the set filters only. Unset values become empty strings and
        /// are dropped before joining, so no stray "&amp;" separators appear. Dates are written in
        /// round-trip "o" format and escaped, because the offset's "+" and the ":" characters must
        /// survive the URL.
        /// </summary>
        public string AsQueryString()
        {
            var lactationQuery = Lactation.HasValue ? $"lactation={Lactation}" : string.Empty;
            var createdSinceQuery = CreatedOrModifiedAfterDate.HasValue ? $"createdOrModifiedSinceDate={Uri.EscapeDataString(CreatedOrModifiedAfterDate?.ToString("o"))}" : string.Empty;
            var createdBeforeQuery = CreatedOrModifiedBeforeDate.HasValue ? $"createdOrModifiedUntilDate={Uri.EscapeDataString(CreatedOrModifiedBeforeDate?.ToString("o"))}" : string.Empty;
            // Both event-date bounds are written under the same eventDate key, so their order in
            // the array decides the order of the repeated key.
            var eventAfterDateQuery = AfterEventDate.HasValue ? $"eventDate={Uri.EscapeDataString(AfterEventDate?.ToString("o"))}" : string.Empty;
            var eventBeforeDateQuery = BeforeEventDate.HasValue ? $"eventDate={Uri.EscapeDataString(BeforeEventDate?.ToString("o"))}" : string.Empty;

            var parmeters = new[] { lactationQuery, createdSinceQuery, createdBeforeQuery, eventAfterDateQuery, eventBeforeDateQuery }
                            .Where(p => !string.IsNullOrWhiteSpace(p));

            return String.Join("&", parmeters);
        }

        /// <summary>
        /// The lactation number.
        /// </summary>
        public byte? Lactation { get; set; }

        /// <summary>
        /// Values must be no later than the time of the request.
        /// Default value: One year before request time.
        /// </summary>
        public DateTimeOffset? CreatedOrModifiedAfterDate { get; set; } = DateTimeOffset.UtcNow.AddYears(-1);

        /// <summary>
        /// Values must be no later than the time of the request.
        /// Default value: Request time.
        /// </summary>
        public DateTimeOffset? CreatedOrModifiedBeforeDate { get; set; } = DateTimeOffset.UtcNow;
        /// <summary>
        /// The earliest event date (in UTC, inclusive) for returned events.
        /// Default value: one year before request time.
        /// </summary>
        public DateTimeOffset? AfterEventDate { get; set; } = DateTimeOffset.UtcNow.AddYears(-1);
        /// <summary>
        /// The latest event date for returned events.
        /// Default value: Request time.
        /// </summary>
        public DateTimeOffset? BeforeEventDate { get; set; } = DateTimeOffset.UtcNow;
    }
}
