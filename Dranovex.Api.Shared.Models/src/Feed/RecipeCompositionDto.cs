/*
 * Share of a recipe held by one ingredient type, given as a percentage.
 */
namespace Dranovex.Api.Shared.Models.Feed {
    public class RecipeCompositionDto {
        public string IngredientType { get; set; }
        public decimal PercentOfTotal { get; set; }
    }
}
