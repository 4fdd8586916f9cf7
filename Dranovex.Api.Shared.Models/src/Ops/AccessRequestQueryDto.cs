using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Access request query that adds a status filter on top of the common query properties.
    /// </summary>
    public class AccessRequestQueryDto : QueryDto
    {
        #region Properties

        public IList<RequestStatus> StatusFilter { get; set; }
        #endregion
        #region Methods

        /// <summary>
        /// This hides the base AsQueryString rather than overriding it. A caller holding a QueryDto
        /// reference gets the base string without the status filter.
        /// </summary>
        public string AsQueryString()
        {
            // Get the Common properties
            string baseQueryString = base.AsQueryString();

            // A null or empty filter adds nothing, so the result is exactly the base string.
            if (StatusFilter == null || StatusFilter.Count == 0)
            {
                return baseQueryString;
            }

            // Create appropriate query string for status filter.
            // The accepted format repeats the key for each value: statusFilter=Accepted&statusFilter=Pending
            // see: https://stackoverflow.com/questions/6243051/how-to-pass-an-array-within-a-query-string
            var statusFilterList = StatusFilter.Select(sf => $"statusFilter={sf}");
            // Each status repeats the key, for example statusFilter=Accepted&statusFilter=Pending.
            string statusFilterListAsString = string.Join("&", statusFilterList);

            // Always joins with "&", so an empty base string yields a leading ampersand.
            return $"{baseQueryString}&{statusFilterListAsString}";
        }
        #endregion
    }
}
