/*
 * Summarizes one pen fed with a recipe: the pen's id, number, count and description, and how the
 * recipe is assigned to it.
 */
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed {
    public class FeedPenRecipeAssignmentDto {
        public ulong FeedPenId { get; set; }
        public int PenNumber { get; set; }
        public int PenCount { get; set; }
        public string Description { get; set; }
        public FeedPenRecipeAssignmentType RecipeAssignmentType { get; set; }
    }
}
