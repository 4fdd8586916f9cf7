/*
 * Links a recipe to an alternate recipe, ordered by Sequence and switched on or off by IsEnabled,
 * and carries both recipe names; RecipeDto.RecipeAlternates holds these.
 */
using System;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Feed {
    public class RecipeAlternateDto : IEntity, ICreateableEntity, IUpdateableEntity, IEnableableEntity {
        public ulong Id { get; set; }
        public ulong RecipeId { get; set; }
        public ulong AlternateRecipeId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public bool IsEnabled { get; set; }
        public int Sequence { get; set; }
        public string RecipeName { get; set; }
        public string AlternateRecipeName { get; set; }
    }
}
