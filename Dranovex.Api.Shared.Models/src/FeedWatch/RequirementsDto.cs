/*
 * Holds DailyAf and DaysLeft as doubles, serialized in snake_case as daily_af and days_left.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class RequirementsDto
    {
        public double DailyAf { get; set; }

        public double DaysLeft { get; set; }
    }
}
