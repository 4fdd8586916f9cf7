/*
 * Describes a pen as snake_case JSON: identity, count, drop settings, ration target, capacity and
 * pen types, plus nested feedings and pen-count and Dmi histories. Capacity is the only nullable
 * number, so an absent capacity can be told apart from zero.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class FeedWatchPenDto
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }

        public int Number { get; set; }

        public bool Active { get; set; }

        public int Count { get; set; }

        public int MinimumDrop { get; set; }

        public string PrimaryPenType { get; set; }

        /// <summary>
        /// Serialized as ration_target_dm_hd.
        /// </summary>
        public decimal RationTargetDmHd { get; set; }

        public int DropOrder { get; set; }

        public decimal? Capacity { get; set; }

        public string[] PenTypes { get; set; }

        public IList<FeedingDto> Feedings { get; set; }

        public IList<PenCountHistoryDto> PenCountHistory { get; set; }

        public IList<DmiHistoryDto> DmiHistory { get; set; }
    }
}
