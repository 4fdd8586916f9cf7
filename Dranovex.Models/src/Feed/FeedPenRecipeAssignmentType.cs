/*
 * Lists whether a pen gets its primary recipe, its alternate, or both.
 */
namespace Dranovex.Models.Feed
{
    public enum FeedPenRecipeAssignmentType
    {
        PrimaryOnly,
        AlternateOnly,
        PrimaryAndAlternate
    }
}
