/*
 * Returns one page of cows whose ISO id contains the search term anywhere, ignoring case, ordered
 * by ISO id. A blank term returns all cows.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Mapper;

namespace Dranovex.Mobile.Domain.Search
{
    public class IsoIdCowSearchStrategy : CowSearchStrategy
    {
        public override IList<CowIndex> GetSearchResults(Dictionary<ulong, DairyCowIndexElement> dictionary,
            string searchTerm, int dotIdFactor, int page, int pageSize)
        {
            return dictionary.Values.Where(c =>
                {
                    var isoId = c.IsoId.ToString().ToLower();
                    // This is a substring match, unlike the visible id and control number prefix
                    // searches, so a term can hit the middle of the id.
                    return !string.IsNullOrWhiteSpace(searchTerm) && isoId.Contains(searchTerm.ToLower())
                           || string.IsNullOrWhiteSpace(searchTerm);
                })
                .OrderBy(k => k.IsoId)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .Select(c => c.ToCowIndex()).ToList();
        }
    }
}
