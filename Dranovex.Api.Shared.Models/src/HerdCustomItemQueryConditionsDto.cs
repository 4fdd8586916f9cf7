/*
 * Carries the custom item names and the statuses to include, and writes them as repeated itemName
 * and include pairs in a query string. The item names arrive as one comma-separated string, and
 * the validation attributes check how many elements it has.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    public class HerdCustomItemQueryConditionsDto
    {
        /// <summary>
        /// Item Names to be included, maximum of 5, separated by commas.
        /// </summary>
        [Required]
        [MinimumElements(1, ',')]
        [MaximumElements(5, ',')]
        public string ItemNames { get; set; }

        /// <summary>
        /// This is recomputed on every read, so it follows later changes to ItemNames, and it is
        /// null when ItemNames is null.
        /// </summary>
        [SwaggerExclude]
        public List<string> ItemNamesParsed => GetParsedItemNames();

        public List<DairyCowHerdStatus> Include { get; set; }

        /// <summary>
        /// The whole string is uppercased and trimmed, then each element is trimmed too, so " milk,
        /// Fat " becomes MILK and FAT.
        /// </summary>
        protected List<string> GetParsedItemNames()
            => ItemNames?.ToUpper().Trim().Split(',').Select(x => x.Trim()).ToList();

        public string AsQueryString()
        {
            var customItems = Include?.Select(i => $"include={i}") ?? Enumerable.Empty<string>();
            var itemNames = ItemNamesParsed?.Select(i => $"itemName={i}") ?? Enumerable.Empty<string>();
            IEnumerable<string> parameters = new[] { string.Join("&", customItems), string.Join("&", itemNames) };
            // An empty include list or an empty name list joins to a blank string, which is
            // dropped before the final join.
            return string.Join("&", parameters.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }
}
