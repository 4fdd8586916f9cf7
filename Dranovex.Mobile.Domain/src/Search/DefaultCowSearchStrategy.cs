/*
 * Returns one page of cows whose cow number, as text, contains the search term anywhere, ordered
 * by cow number. A blank term returns all cows.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Mapper;

namespace Dranovex.Mobile.Domain.Search
{
    public class DefaultCowSearchStrategy : CowSearchStrategy
    {
        public override IList<CowIndex> GetSearchResults(Dictionary<ulong, DairyCowIndexElement> dictionary,
            string searchTerm, int dotIdFactor, int page, int pageSize)
        {
            // The match may sit at any position: term "45" matches cow numbers 1450 and 945.
            return dictionary.Values.Where(c =>
                    string.IsNullOrWhiteSpace(searchTerm) || c.CowNumber.ToString().Contains(searchTerm))
                .OrderBy(k => k.CowNumber)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .Select(c => c.ToCowIndex()).ToList();
        }
    }
}
