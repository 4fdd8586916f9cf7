/*
 * Returns one page of cows whose name starts with the search term, ignoring case, sorted by name.
 * A blank term matches every cow; cows with a null name drop out only when a term is given.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Mapper;

namespace Dranovex.Mobile.Domain.Search
{
    public class BnameCowSearchStrategy : CowSearchStrategy
    {
        public override IList<CowIndex> GetSearchResults(Dictionary<ulong, DairyCowIndexElement> dictionary,
            string searchTerm, int dotIdFactor, int page, int pageSize)
        {
            // The filter reads as (term given, name not null and prefix match) or term blank. Page
            // is 1-based: page 2 with pageSize 20 skips 20 cows.
            return dictionary.Values
                .Where(c => !string.IsNullOrWhiteSpace(searchTerm) &&
                            c.CowName != null && c.CowName.ToLower().StartsWith(searchTerm.ToLower())
                            || string.IsNullOrWhiteSpace(searchTerm))
                .OrderBy(k => k.CowName)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .Select(c => c.ToCowIndex()).ToList();
        }
    }
}
