/*
 * Reads a dairy's recipes through an injected REST client, either the list at
 * dairies/{dairyId}/recipes or one recipe under it by id.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients
{
    public class RecipesClient : IRecipesClient
    {
        private const string BaseUri = "dairies";

        private readonly IRestClient _restClient;
        public RecipesClient(IRestClient client)
        {
            _restClient = client;
        }

        public async Task<RestResult<CollectionDto<RecipeDto>>> GetCurrentRecipesAsync(ulong dairyId)
        {
            // The list request carries no query string, so no paging or filtering is sent.
            return await _restClient.GetAsync<CollectionDto<RecipeDto>>
                ($"{BaseUri}/{dairyId}/recipes");
        }

        public async Task<RestResult<RecipeDto>> GetRecipeAsync(ulong dairyId, ulong recipeId)
        {
             // For dairy 7 and recipe 12 the path is dairies/7/recipes/12.
             return await _restClient.GetAsync<RecipeDto>
                ($"{BaseUri}/{dairyId}/recipes/{recipeId}");
        }
    }
}
