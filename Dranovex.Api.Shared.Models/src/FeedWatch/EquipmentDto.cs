/*
 * Mirrors an equipment record as snake_case JSON, keyed by guid rather than a numeric id. Unlike
 * the Feed EquipmentDto, its capacities are floats, its equipment type is a string, and ExportedAt
 * is text rather than a timestamp. LastSent and LastReceived are not nullable, so an absent value
 * deserializes to DateTimeOffset's default.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class EquipmentDto
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }

        public int Queue { get; set; }

        public DateTimeOffset LastSent { get; set; }

        public DateTimeOffset LastReceived { get; set; }

        public string EquipmentType { get; set; }

        public int Number { get; set; }

        public float MinScaleDetect { get; set; }

        public float MaxDeliveryCapacity { get; set; }

        public float MinMixCapacity { get; set; }

        public float MaxMixCapacity { get; set; }

        public int LoadSizeTolerance { get; set; }

        public bool IsActive { get; set; }

        public bool Status { get; set; }

        public string ExportStatus { get; set; }

        public string ExportedAt { get; set; }
    }
}
