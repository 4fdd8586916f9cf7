/*
 * Contract for changing a recipe alternate's activation; the alternate id comes before the dairy
 * id in its parameters.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IRecipeAlternatesClient
    {
        Task<RestResult<RecipeAlternateDto>> UpdateActivationAsync(
            ulong recipeAlternateId,
            ulong dairyId,
            RecipeAlternateActivationDto recipeAlternateActivationDto);
    }
}
