/*
 * Holds optional filters for a dairy cow query and turns the ones that are set into a URL query
 * string. AsQueryString builds one key=value fragment for each non-null filter and one include
 * pair for each status in Include. It then joins the non-blank fragments with ampersands, so unset
 * filters leave no stray separators. ItemConditions is not written by AsQueryString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    public class DairyCowsQueryConditionsDto
    {
        public DateTimeOffset? SinceDate { get; set; }
        public byte? Lactation { get; set; }
        public AnimalType? AnimalType { get; set; }
        public ulong? PenId { get; set; }

        public ulong? ZoneId { get; set; }

        public List<DairyCowHerdStatus> Include { get; set; }
        public string ItemConditions { get; set; }

        public string AsQueryString()
        {
            // The round-trip "o" format contains colons and may contain a plus sign, so the value
            // is escaped before it goes into the URL.
            var sinceDate = SinceDate != null ? $@"sinceDate={Uri.EscapeDataString(SinceDate?.ToString("o"))}" : string.Empty;
            var lactation = Lactation != null ? $"lactation={Lactation}" : string.Empty;
            var animalType = AnimalType != null ? $"animalType={AnimalType}" : string.Empty;
            var penId = PenId != null ? $"penId={PenId}" : string.Empty;
            var zoneId = ZoneId != null ? $"zoneId={ZoneId}" : string.Empty;
            // Each status gets its own key, so Include with two statuses produces
            // include=A&include=B.
            var include = Include?.Select(i => $"include={i}") ?? Enumerable.Empty<string>();
            IEnumerable<string> parameters = new[] { sinceDate, lactation, animalType, penId, zoneId, string.Join("&", include) };
            // A null or empty Include joins to an empty string, which is filtered out here along
            // with the unset filters.
            return string.Join("&", parameters.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }
}
