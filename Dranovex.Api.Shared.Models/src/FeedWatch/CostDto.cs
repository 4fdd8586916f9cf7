/*
 * Holds two costs, AfCost and DmCost, serialized in snake_case as af_cost and dm_cost.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class CostDto
    {
        public double AfCost { get; set; }

        public double DmCost { get; set; }
    }
}
