/*
 * Returns one page of cows whose visible id begins with the search term, ignoring case, ordered by
 * visible id. A blank term returns all cows.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Mapper;

namespace Dranovex.Mobile.Domain.Search
{
    public class VisibleIdCowSearchStrategy : CowSearchStrategy
    {
        public override IList<CowIndex> GetSearchResults(Dictionary<ulong, DairyCowIndexElement> dictionary,
            string searchTerm, int dotIdFactor, int page, int pageSize)
        {
            return dictionary.Values.Where(c =>
                {
                    var visibleId = c.VisibleId.ToString().ToLower();
                    // This is a prefix match only: "ab" matches "AB12" but not "XAB1". Paging is
                    // 1-based, so page 1 takes the first pageSize results.
                    return !string.IsNullOrWhiteSpace(searchTerm) &&
                           visibleId.StartsWith(searchTerm.ToLower())
                           || string.IsNullOrWhiteSpace(searchTerm);
                })
                .OrderBy(k => k.VisibleId)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .Select(c => c.ToCowIndex()).ToList();
        }
    }
}
