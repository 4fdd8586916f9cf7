/*
 * Returns one page of cows whose electronic id contains the search term anywhere, ignoring case,
 * ordered by electronic id. A blank term returns all cows.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Mapper;

namespace Dranovex.Mobile.Domain.Search
{
    public class EidCowSearchStrategy : CowSearchStrategy
    {
        public override IList<CowIndex> GetSearchResults(Dictionary<ulong, DairyCowIndexElement> dictionary,
            string searchTerm, int dotIdFactor, int page, int pageSize)
        {
            return dictionary.Values.Where(c =>
                {
                    var eid = c.ElectronicId.ToString().ToLower();
                    // Reads as (term given and substring match) or term blank, so a
                    // whitespace-only term also returns everything.
                    return !string.IsNullOrWhiteSpace(searchTerm) && eid.Contains(searchTerm.ToLower())
                           || string.IsNullOrWhiteSpace(searchTerm);
                })
                .OrderBy(k => k.ElectronicId)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .Select(c => c.ToCowIndex()).ToList();
        }
    }
}
