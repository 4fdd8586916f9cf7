/*
 * Returns one page of cows whose control number, as lowercase text, starts with the search term,
 * ordered by control number. A blank term returns all cows.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Mapper;

namespace Dranovex.Mobile.Domain.Search
{
    public class ControlNumberCowSearchStrategy : CowSearchStrategy
    {
        public override IList<CowIndex> GetSearchResults(Dictionary<ulong, DairyCowIndexElement> dictionary,
            string searchTerm, int dotIdFactor, int page, int pageSize)
        {
            return dictionary.Values.Where(c =>
                {
                    var controlNumberString = c.ControlNumber.ToString().ToLower();
                    // && binds tighter than ||, so this reads as (term given and prefix match) or
                    // term blank. For example, term "12" matches 123 but not 312.
                    return !string.IsNullOrWhiteSpace(searchTerm) &&
                           controlNumberString.StartsWith(searchTerm.ToLower())
                           || string.IsNullOrWhiteSpace(searchTerm);
                })
                .OrderBy(k => k.ControlNumber)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .Select(c => c.ToCowIndex()).ToList();
        }
    }
}
