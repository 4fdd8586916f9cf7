/*
 * Pairs a Dmi value with the time it applies to, serialized in snake_case as dmi and date_time.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class DmiHistoryDto
    {
        public double Dmi { get; set; }

        public DateTimeOffset DateTime { get; set; }
    }
}
