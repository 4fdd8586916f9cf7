/*
 * Schedules one feeding as snake_case JSON, tying a recipe and equipment by guid to a period name
 * and start time. StartTime is kept as text rather than a time type. OverrideQuantity is decimal
 * while DmHdTarget is double.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class FeedingDto
    {
        public Guid Guid { get; set; }

        public string PeriodName { get; set; }

        public Guid RecipeGuid { get; set; }

        public string StartTime { get; set; }

        public double DmHdTarget { get; set; }

        public decimal OverrideQuantity { get; set; }

        public bool IsBalanceFeeding { get; set; }

        public Guid ParentFeeding { get; set; }

        public Guid Equipment { get; set; }
    }
}
