/*
 * Builds a query string from the base query, repeated EventCodes pairs, and optional pairs for
 * disabled protocols, sort field and sort order, joined with "&".
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Shared.Models
{
    public class ProtocolDefinitionsQueryDto : BaseQueryDto
    {
        public override string AsQueryString()
        {
            var list = new List<string>()
            {
                base.AsQueryString(),
            };

            // Each event code becomes its own pair, so codes 3 and 7 give
            // "EventCodes=3&EventCodes=7"; a null list adds none.
            list.AddRange(EventCodes?.Select(i => $"{nameof(EventCodes)}={i}") ?? Enumerable.Empty<string>());
            // IncludeDisabled is written only when true; false leaves the pair out.
            if (IncludeDisabled)
            {
                list.Add("IncludeDisabled=true");
            }
            
            if (SortField != null)
            {
                list.Add($"{nameof(SortField)}={SortField}");
            }
            if (SortOrder != null)
            {
                list.Add($"{nameof(SortOrder)}={SortOrder}");
            }
            
            // Empty entries, such as an empty base string, are dropped, so no stray "&" appears.
            return string.Join("&", list.Where(t=>!string.IsNullOrEmpty(t)));
        }

        public IList<int> EventCodes { get; set; }
        public bool IncludeDisabled { get; set; }

        public ProtocolDefinitionsSort? SortField { get; set; }

        public SortingOrder? SortOrder { get; set; }
    }
}
