/*
 * Describes a location as snake_case JSON: name, DmPercent, tracking settings, inventory
 * quantities in Dm and Af terms, cost, value history and a deletion flag. TrackingStartedAt is not
 * nullable, even though IsTracked can be false.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class LocationDto
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }

        public decimal DmPercent { get; set; }

        public bool IsTracked { get; set; }

        public string MeasurementType { get; set; }

        public DateTimeOffset TrackingStartedAt { get; set; }

        public decimal InventoryQuantityDm { get; set; }

        public decimal InventoryQuantityAf { get; set; }

        public CostDto Cost { get; set; }

        public IList<HistoryDto> History { get; set; }

        public bool IsDeleted { get; set; }
    }
}
