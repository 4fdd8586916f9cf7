/*
 * How one ingredient is used in one recipe: animals fed, daily as-fed usage, as-fed and dry-matter
 * weights per head, and the pens fed with that recipe.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Feed {
    public class IngredientRecipeUsageDto {
        public ulong RecipeId { get; set; }
        public string RecipeName { get; set; }
        public int AnimalsFed { get; set; }
        public decimal DailyAsFedUsage { get; set; }
        public decimal IngredientAsFedWeightPerHead { get; set; }
        public decimal IngredientDryMatterWeightPerHead { get; set; }
        public IList<FeedPenDto> PensFedWithRecipe { get; set; }
    }
}
