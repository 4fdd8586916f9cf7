/*
 * Describes a recipe as snake_case JSON: instructions, DmPercent, density factor, a premix flag,
 * cost and alternates. The ordering fields sit on the items themselves, as
 * InstructionDto.MixSequence and AlternateDto.Sequence.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class RecipeDto
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }

        public IList<InstructionDto> Instructions { get; set; }

        public decimal DmPercent { get; set; }

        public decimal DensityFactor { get; set; }

        public bool Premix { get; set; }

        public CostDto Cost { get; set; }

        public IList<AlternateDto> Alternates { get; set; }
    }
}
