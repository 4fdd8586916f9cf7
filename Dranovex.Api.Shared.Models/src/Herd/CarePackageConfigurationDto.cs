/*
 * Six independent flags select which groups of data are included: events, test days, previous
 * lactations, daily and weekly milk weights, and mobile items. Each flag is false by default.
 */
using Dranovex.Api.Shared.Extensions;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CarePackageConfigurationDto
    {
        public bool IncludeEvents { get; set; }
        public bool IncludeTestDays { get; set; }
        public bool IncludePrevLacts { get; set; }
        public bool IncludeDailyMilkWeights { get; set; }
        public bool IncludeWeeklyMilkWeights { get; set; }
        public bool IncludeMobileItems { get; set; }
    }
}
