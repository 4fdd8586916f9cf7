/*
 * Builds a query string from status filters, an optional lactation number and the
 * expected-milk-weights flag, joining the non-empty parts with "&". Each Include status becomes
 * its own include= pair, and a null or empty Include adds nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Api.Shared.Models
{
    public class HerdMilkWeightsQueryConditionsDto
    {
        public string AsQueryString()
        {
            var includeQueries = Include?.Select(i => $"include={i}") ?? Enumerable.Empty<string>();
            var includeParams = string.Join("&", includeQueries);

            var lactationQuery = Lactation.HasValue ? $"lactation={Lactation}" : string.Empty;

            // A null flag is sent as False, so this pair is always present; e.g. Include null,
            // Lactation 2 and flag null give "lactation=2&includeExpectedMilkWeights=False".
            var includeExpectedMilkWeightsQuery =
                IncludeExpectedMilkWeights.HasValue ? $"includeExpectedMilkWeights={IncludeExpectedMilkWeights.Value}" : $"includeExpectedMilkWeights={false}";

            var parmeters = new[] { includeParams, lactationQuery, includeExpectedMilkWeightsQuery }
                            .Where(p => !string.IsNullOrWhiteSpace(p));

            return string.Join("&", parmeters);
        }

        public List<Dranovex.Models.Herd.DairyCowHerdStatus> Include { get; set; }
        public byte? Lactation { get; set; }
        public bool? IncludeExpectedMilkWeights { get; set; }
    }
}
