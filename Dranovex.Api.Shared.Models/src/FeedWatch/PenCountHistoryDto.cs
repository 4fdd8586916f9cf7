/*
 * Records a PenCount at a given time, serialized in snake_case as date_time and pen_count.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class PenCountHistoryDto
    {
        public DateTimeOffset DateTime { get; set; }

        public int PenCount { get; set; }
    }
}
