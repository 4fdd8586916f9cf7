/*
 * Gives one recipe step as snake_case JSON: a location guid, a mix sequence, a decimal quantity
 * and an instruction type held as text.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class InstructionDto
    {
        public Guid Guid { get; set; }

        public Guid LocationGuid { get; set; }

        public int MixSequence { get; set; }

        public decimal Quantity { get; set; }

        public string InstructionType { get; set; }
    }
}
