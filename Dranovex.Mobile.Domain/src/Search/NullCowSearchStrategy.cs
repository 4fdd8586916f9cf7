/*
 * Fallback strategy that ignores every argument and returns a new empty list when no strategy is
 * registered for a pattern.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;

namespace Dranovex.Mobile.Domain.Search
{
    public class NullCowSearchStrategy : CowSearchStrategy
    {
        public override IList<CowIndex> GetSearchResults(Dictionary<ulong, DairyCowIndexElement> dictionary,
            string searchTerm, int dotIdFactor, int page, int pageSize)
        {
            return new List<CowIndex>();
        }
    }
}
