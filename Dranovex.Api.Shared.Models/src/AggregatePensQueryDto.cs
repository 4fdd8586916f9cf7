/*
 * Builds the query string for pen lookups by adding pen types, the disabled flag and optional sort
 * settings to the base paging text.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Ops;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Shared.Models
{
    public class AggregatePensQueryDto : BaseQueryDto
    {
        public IList<PenType> PenTypes { get; set; }
        public bool IncludeDisabled { get; set; }
        public PenSort? SortField { get; set; }
        public SortingOrder? SortOrder { get; set; }

        public override string AsQueryString()
        {
            var queryResult = new List<string> { base.AsQueryString() };

            // Each pen type becomes its own repeated PenTypes entry, so two types give two
            // entries; a null list adds nothing.
            queryResult.AddRange(PenTypes?.Select(pt => $"{nameof(PenTypes)}={pt}") ?? Enumerable.Empty<string>());
            // Always written, even when false, and formatted as True or False.
            queryResult.Add($"{nameof(IncludeDisabled)}={IncludeDisabled}");
            if (SortField != null) queryResult.Add($"{nameof(SortField)}={SortField}");
            if (SortOrder != null) queryResult.Add($"{nameof(SortOrder)}={SortOrder}");

            // Filters out the empty base result so no stray delimiter appears when paging is
            // unset.
            return string.Join(ParameterDelimiter, queryResult.Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
