/*
 * Links a recipe to an alternate recipe by guid, with a sequence and an active flag. The JSON
 * names are snake_case, e.g. alternate_recipe.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class AlternateDto
    {
        public Guid Guid { get; set; }

        public Guid AlternateRecipe { get; set; }

        public int Sequence { get; set; }

        public bool IsActive { get; set; }
    }
}
