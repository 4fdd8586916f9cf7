using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Herd;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Shared.Models
{
    /// <summary>
    /// Filter for herd events by standard event codes. The codes arrive as one comma-separated
    /// string and must contain between 1 and 15 elements.
    /// </summary>
    public class HerdEventsQueryConditionsDto
    {
        public string AsQueryString()
        {
            // Event codes are escaped as one value, so the commas stay inside a single EventCodes
            // parameter.
            var eventCodeQuery = string.IsNullOrEmpty(EventCodes) ? string.Empty : "EventCodes=" + Uri.EscapeDataString(EventCodes);
            var lactationQuery = Lactation.HasValue ? $"lactation={Lactation}" : string.Empty;
            var createdSinceQuery = CreatedOrModifiedAfterDate.HasValue ? $"createdOrModifiedSinceDate={Uri.EscapeDataString(CreatedOrModifiedAfterDate?.ToString("o"))}" : string.Empty;
            var createdBeforeQuery = CreatedOrModifiedBeforeDate.HasValue ? $"createdOrModifiedUntilDate={Uri.EscapeDataString(CreatedOrModifiedBeforeDate?.ToString("o"))}" : string.Empty;
            var eventAfterDateQuery = AfterEventDate.HasValue ? $"eventDate={Uri.EscapeDataString(AfterEventDate?.ToString("o"))}" : string.Empty;
            var eventBeforeDateQuery = BeforeEventDate.HasValue ? $"eventDate={Uri.EscapeDataString(BeforeEventDate?.ToString("o"))}" : string.Empty;
            var vendorIntegrationIdQuery = VendorIntegrationId.HasValue ? $"vendorIntegrationId={VendorIntegrationId}" : string.Empty;

            var parmeters = new[] { eventCodeQuery, lactationQuery, createdSinceQuery, createdBeforeQuery, eventAfterDateQuery, eventBeforeDateQuery, vendorIntegrationIdQuery }
                            .Where(p => !string.IsNullOrWhiteSpace(p));

            return String.Join("&", parmeters);
        }

        /// <summary>
        /// Validation counts comma-separated elements, so "A,B" counts as two codes whether or not
        /// each one is defined.
        /// </summary>
        [Required]
        [MinimumElements(1, ',')]
        [MaximumElements(15, ',')]
        [StandardEventCodes]
        public string EventCodes { get; set; }

        /// <summary>
        /// Computed on every read and hidden from the API schema. It is not a stored field.
        /// </summary>
        [SwaggerExclude]
        public List<StandardEventCode> EventCodesParsed => GetParsedEventCodes();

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

        /// <summary>
        /// If included, only events created by a specified vendor integration will be returned.
        /// </summary>
        public ulong? VendorIntegrationId { get; set; }

        /// <summary>
        /// Turns EventCodes into enum values. Returns null when EventCodes is null. Entries that
        /// don't match a defined name after upper-casing and trimming are skipped, not reported as
        /// errors.
        /// </summary>
        protected List<StandardEventCode> GetParsedEventCodes()
        {
            if (EventCodes == null)
            {
                return null;
            }

            // Only the whole string is trimmed before the split. IsDefined checks each trimmed
            // entry, but Parse gets the raw entry; Enum.Parse tolerates surrounding spaces, so "A,
            // B" still parses.
            return EventCodes.ToUpper().Trim().Split(',')
                .Where(x => Enum.IsDefined(typeof(StandardEventCode), x.Trim()))
                .Select(x => (StandardEventCode)Enum.Parse(typeof(StandardEventCode), x)).ToList();
        }
    }
}
