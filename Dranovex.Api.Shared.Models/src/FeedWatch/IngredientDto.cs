/*
 * Describes an ingredient as snake_case JSON. It holds load rules, an optional microbatcher id,
 * the recipe that makes it, daily requirements, locations and a deletion flag. MadeByRecipeGuid
 * may be null, while Guid may not.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class IngredientDto
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }

        public string IngredientType { get; set; }

        public bool AllowWeighback { get; set; }

        public bool AllowManualLoad { get; set; }

        public decimal LoadTolerance { get; set; }

        public bool InRecipe { get; set; }

        public string MicrobatcherId { get; set; }

        public Guid? MadeByRecipeGuid { get; set; }

        public RequirementsDto Requirements { get; set; }

        public IList<LocationDto> Locations { get; set; }

        public bool IsDeleted { get; set; }
    }
}
