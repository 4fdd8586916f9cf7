/*
 * Searches cows by a dot id typed cow part first, as "cow.farm" or just "cow". Instead of a
 * helper, it splits each cow number's decimal text by position: the last dotIdFactor digits form
 * the cow part and any digits before them form the farm part. Both term parts are matched as
 * substrings. Results are sorted by cow number and paged, and a blank term returns all cows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Mapper;

namespace Dranovex.Mobile.Domain.Search
{
    public class ReverseDotIdCowSearchStrategy : CowSearchStrategy
    {
        public override IList<CowIndex> GetSearchResults(Dictionary<ulong, DairyCowIndexElement> dictionary,
            string searchTerm, int dotIdFactor, int page, int pageSize)
        {
            var dotIdToSplit = searchTerm?.Split(char.Parse(DotIdSeparator));

            // The first piece is the cow part and the second the farm part. Text after a second
            // dot is ignored.
            var cowNumber = dotIdToSplit != null && dotIdToSplit.Length > 0 ? dotIdToSplit[0] : string.Empty;
            var sourceFarm = dotIdToSplit != null && dotIdToSplit.Length > 1 ? dotIdToSplit[1] : string.Empty;

            return dictionary.Values
                .Where(c =>
                {
                    var dotId = c.CowNumber.ToString();
                    // Math.Max covers numbers shorter than dotIdFactor, which then use their whole
                    // text. With factor 4, 12345 gives cow part "2345" and 123 gives "123".
                    var searchingForCowNumber = string.IsNullOrWhiteSpace(sourceFarm) &&
                                                dotId
                                                    .Substring(Math.Max(0, dotId.Length - dotIdFactor))
                                                    .Contains(cowNumber);

                    // Requiring more digits than dotIdFactor keeps the farm part non-empty before
                    // Substring runs. With factor 4, term "45.1" matches 12045, because "1" is in
                    // "1" and "45" is in "2045".
                    var searchingForDotId = !string.IsNullOrWhiteSpace(sourceFarm) &&
                                            dotId.Length > dotIdFactor &&
                                            dotId
                                                .Substring(0, dotId.Length - dotIdFactor)
                                                .Contains(sourceFarm) &&
                                            dotId
                                                .Substring(dotId.Length - dotIdFactor)
                                                .Contains(cowNumber);

                    return string.IsNullOrWhiteSpace(searchTerm) || searchingForCowNumber || searchingForDotId;
                })
                .OrderBy(k => k.CowNumber)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .Select(c => c.ToCowIndex()).ToList();
        }
    }
}
