/*
 * Base type for the search variants that CowSearchStrategyContext picks by pattern. DotIdSeparator
 * is the single character used to split dotted search terms.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;

namespace Dranovex.Mobile.Domain.Search
{
    public abstract class CowSearchStrategy
    {
        protected const string DotIdSeparator = ".";

        public abstract IList<CowIndex> GetSearchResults(Dictionary<ulong, DairyCowIndexElement> dictionary,
            string searchTerm, int dotIdFactor, int page, int pageSize);
    }
}
