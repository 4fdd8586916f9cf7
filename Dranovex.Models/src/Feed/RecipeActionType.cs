/*
 * Recipe step kinds: add an ingredient (0) or delay (1).
 */
namespace Dranovex.Models.Feed
{
    public enum RecipeActionType
    {
        AddIngredient,
        Delay
    }
}
