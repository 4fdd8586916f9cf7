/*
 * Request body that names a recipe alternate by Id and sets whether it is enabled.
 */
namespace Dranovex.Api.Shared.Models.Feed
{
    public class RecipeAlternateActivationDto
    {
        public ulong Id { get; set; }
        public bool IsEnabled { get; set; }
    }
}
