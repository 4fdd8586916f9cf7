/*
 * Pairs a double value with a timestamp, serialized in snake_case as date_time and value.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class HistoryDto
    {
        public DateTimeOffset DateTime { get; set; }

        public double Value { get; set; }
    }
}
