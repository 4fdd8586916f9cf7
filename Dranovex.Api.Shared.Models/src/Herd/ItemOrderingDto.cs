/*
 * Holds the item numbers to sort by, ascending in ByItems and descending in DownByItems, and
 * AsQueryString turns both lists into one query string.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ItemOrderingDto
    {
        public IList<StandardItemNumber> ByItems { get; set; }
        public IList<StandardItemNumber> DownByItems { get; set; }

        public string AsQueryString()
        {
            var ascendingParams = ByItems?.Select(i => $"byItems={i}") ?? Enumerable.Empty<string>();
            var descendingParams = DownByItems?.Select(i => $"downByItems={i}") ?? Enumerable.Empty<string>();

            var inner = string.Join("&", ascendingParams);
            var outer = string.Join("&", descendingParams);

            // Blank parts are dropped so no stray ampersand appears. For example, ByItems [A, B]
            // with DownByItems null gives "byItems=A&byItems=B", and both lists null give an empty
            // string.
            return string.Join("&", new[] { inner, outer }.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }
}
