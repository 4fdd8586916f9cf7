/*
 * Holds cow search criteria and turns them into a URL query string through AsQueryString.
 * Subclasses override that method to append more filters.
 */
using Humanizer;
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Extensions;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowSearchDto
    {
        /// <summary>
        /// The separator this class and DairyCowIdentitySearchDto use to join query parameters.
        /// </summary>
        public const string ParameterDelimiter = "&";
        public string Find { get; set; }
        public DairyCowIdentityProperty? SearchProperty { get; set; }
        public IList<DairyCowHerdStatus> Statuses { get; set; }
        public bool IncludeDeleted { get; set; }
        public SearchType? SearchType { get; set; }

        public virtual string AsQueryString()
        {
            var list = new List<string>();
            // Skips a whitespace-only Find. Otherwise Uri.EscapeDataString escapes it, so "a b"
            // becomes Find=a%20b.
            if(!string.IsNullOrWhiteSpace(Find))
            {
                list.Add($"Find={Uri.EscapeDataString(Find)}");
            }

            // The null-conditional test skips both a null and an empty list. Camelize turns the
            // key into "statuses".
            if(Statuses?.Count > 0)
            {
                list.Add(Statuses.ToQueryString(nameof(Statuses).Camelize()));
            }

            if (SearchProperty.HasValue)
            {
                list.Add($"{nameof(SearchProperty)}={SearchProperty.Value}");
            }

            // Always written, for example IncludeDeleted=False, so the result is never empty.
            list.Add($"{nameof(IncludeDeleted)}={IncludeDeleted}");
            if(SearchType.HasValue)
            {
                list.Add($"{nameof(SearchType)}={SearchType.Value}");
            }

            return string.Join($"{ParameterDelimiter}", list);
        }
    }
}
