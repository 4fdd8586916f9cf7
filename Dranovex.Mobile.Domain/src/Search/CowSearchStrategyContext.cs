/*
 * Dispatches a cow search to the strategy registered for the requested pattern. The static
 * constructor builds one shared instance for each of eight patterns, and GetCowSearchResults
 * reuses them on every call, passing all arguments through unchanged. A pattern with no entry
 * falls back to NullCowSearchStrategy, which returns an empty list.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;

namespace Dranovex.Mobile.Domain.Search
{
    public class CowSearchStrategyContext
    {
        /// <summary>
        /// Built once per process. The shown strategies hold no fields, so sharing one instance
        /// across calls carries no per-call state.
        /// </summary>
        private static readonly Dictionary<CowSearchPattern, CowSearchStrategy> _cowSearchStrategies;

        static CowSearchStrategyContext()
        {
            _cowSearchStrategies = new Dictionary<CowSearchPattern, CowSearchStrategy>
            {
                {CowSearchPattern.Default, new DefaultCowSearchStrategy()},
                {CowSearchPattern.Bname, new BnameCowSearchStrategy()},
                {CowSearchPattern.DotId, new DotIdCowSearchStrategy()},
                {CowSearchPattern.ReverseDotId, new ReverseDotIdCowSearchStrategy()},
                {CowSearchPattern.ControlNumber, new ControlNumberCowSearchStrategy()},
                {CowSearchPattern.IsoId, new IsoIdCowSearchStrategy()},
                {CowSearchPattern.ElectronicId, new EidCowSearchStrategy()},
                {CowSearchPattern.VisibleId, new VisibleIdCowSearchStrategy()}
            };
        }

        public static IList<CowIndex> GetCowSearchResults(CowSearchPattern pattern,
            Dictionary<ulong, DairyCowIndexElement> dictionary, string searchTerm, int dotIdFactor, int page,
            int pageSize)
        {
            if (_cowSearchStrategies.TryGetValue(pattern, out var strategy))
            {
                return strategy.GetSearchResults(dictionary, searchTerm, dotIdFactor, page, pageSize);
            }

            // An unmapped pattern gets a fresh empty-result strategy, so the caller receives an
            // empty list rather than an exception.
            return new NullCowSearchStrategy().GetSearchResults(dictionary, searchTerm, dotIdFactor, page, pageSize);
        }
    }
}
