/*
 * Searches cows by a dot id typed as "farm.cow" or just "cow". The term is split on the separator,
 * and each cow number is converted by DotIdHelper.GetDotId with dotIdFactor into a farm number and
 * a cow number. Each term part must appear inside its matching number as a substring. Results are
 * sorted by full cow number and paged, and a blank term returns all cows.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Mapper;

namespace Dranovex.Mobile.Domain.Search
{
    public class DotIdCowSearchStrategy : CowSearchStrategy
    {
        public override IList<CowIndex> GetSearchResults(Dictionary<ulong, DairyCowIndexElement> dictionary,
            string searchTerm, int dotIdFactor, int page, int pageSize)
        {
            // A null term leaves the split null, so both match strings stay empty. Text after a
            // second dot is ignored.
            var dotIdToSplit = searchTerm?.Split(char.Parse(DotIdSeparator));

            var sourceFarmToMatch = string.Empty;
            var cowNumberToMatch = string.Empty;
            if (dotIdToSplit?.Length == 1)
            {
                cowNumberToMatch = dotIdToSplit[0];
            }
            else if (dotIdToSplit?.Length > 1)
            {
                // With a dot, the first part is the farm and the second the cow. For example,
                // "3.45" needs farm text containing "3" and cow text containing "45".
                sourceFarmToMatch = dotIdToSplit[0];
                cowNumberToMatch = dotIdToSplit[1];
            }

            return dictionary.Values
                .Where(c =>
                {
                    var dotId = DotIdHelper.GetDotId(c.CowNumber, dotIdFactor);

                    var sourceFarm = dotId.SourceFarmNumber.ToString() ?? string.Empty;
                    var cowNumber = dotId.CowNumber.ToString() ?? string.Empty;

                    // Without a farm part only the cow portion is checked, so ".45" behaves like
                    // "45". "12." leaves an empty cow part, which every cow contains, so it
                    // matches on the farm alone.
                    var searchingForCowNumber = string.IsNullOrWhiteSpace(sourceFarmToMatch) &&
                                                cowNumber.Contains(cowNumberToMatch);
                    var searchingForDotId = !string.IsNullOrWhiteSpace(sourceFarmToMatch) &&
                                            cowNumber.Contains(cowNumberToMatch) &&
                                            sourceFarm.Contains(sourceFarmToMatch);

                    return string.IsNullOrWhiteSpace(searchTerm) || searchingForCowNumber || searchingForDotId;
                })
                .OrderBy(k => k.CowNumber)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .Select(c => c.ToCowIndex()).ToList();
        }
    }
}
