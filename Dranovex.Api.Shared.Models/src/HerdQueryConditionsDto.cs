using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    /// <summary>
    /// Filter for herd queries. Only lactation, the two dates and include are written to the query
    /// string. The other properties are not sent by AsQueryString.
    /// </summary>
    public class HerdQueryConditionsDto
    {
        /// <summary>
        /// Dates use the round-trip "o" format and are escaped so the offset survives. TimeZone,
        /// AnimalType, ExcludeMales, ItemConditions and ItemNames are left out of the string.
        /// </summary>
        public string AsQueryString()
        {
            var lactationQuery = Lactation.HasValue ? $"lactation={Lactation}" : string.Empty;
            var sinceDateQuery = SinceDate.HasValue ? $"sinceDate={Uri.EscapeDataString(SinceDate?.ToString("o"))}" : string.Empty;
            var sessionDateQuery = SessionDate.HasValue ? $"sessionDate={Uri.EscapeDataString(SessionDate?.ToString("o"))}" : string.Empty;
            // One include parameter per status. A null list contributes an empty string, which is
            // then filtered out.
            var includeQueries = Include?.Select(i => $"include={i}") ?? Enumerable.Empty<string>();
            var includeQuery = string.Join("&", includeQueries);

            var parmeters = new[] { lactationQuery, sinceDateQuery, sessionDateQuery, includeQuery }
                            .Where(p => !string.IsNullOrWhiteSpace(p));

            return string.Join("&", parmeters);
        }

        /// <summary>
        /// The lactation number. Not allowed to be used in combination with the sinceDate parameter.
        /// </summary>
        public byte? Lactation { get; set; }

        /// <summary>
        /// Returns records modified since the provided date. If timeZone is also set it will use that time zone to apply the offset. If not, it will use UTC.
        /// </summary>
        public DateTimeOffset? SinceDate { get; set; }

        /// <summary>
        /// The herd session date to query. A session is a 24 hour period. If timeZone is also set it will use that time zone to apply the offset. If not, it will use UTC.
        /// </summary>
        public DateTimeOffset? SessionDate { get; set; }

        /// <summary>
        /// Time zone represented by an ID in IANA format (America/New_York || Europe/Rome)
        /// </summary>
        public string TimeZone { get; set; }

        public AnimalType? AnimalType { get; set; }
        /// <summary>
        /// Whether or not to exclude male animals from the response.
        /// </summary>
        public bool ExcludeMales { get; set; }
        /// <summary>
        /// A string of conditions used to filter the returned stored items.
        /// Example: 1:>50_1:<80
        /// 1 = SIRE_STACKED, the standard item number
        /// > = greater than
        /// < = less than
        /// 50 and 80 = numeric amounts
        /// _ = conditions are joined by AND (&) or OR (|)
        /// </summary>
        public string ItemConditions { get; set; }
        /// <summary>
        /// Filter string used to return rows in recordId, pen list and herd list requests.
        /// </summary>
        public List<string> ItemNames { get; set; }
        /// <summary>
        /// specifies which rows to be returned by status: Inherd, SoldOrRemoved, Died or Displaced.
        /// </summary>
        public List<DairyCowHerdStatus> Include { get; set; }
    }
}
