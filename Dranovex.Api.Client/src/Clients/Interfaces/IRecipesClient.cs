/*
 * Contract for reading a dairy's current recipes as a collection, or one recipe by id.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IRecipesClient
    {
        Task<RestResult<CollectionDto<RecipeDto>>> GetCurrentRecipesAsync(ulong dairyId);

        Task<RestResult<RecipeDto>> GetRecipeAsync(ulong dairyId, ulong recipeId);
    }
}
