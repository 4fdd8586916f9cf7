/*
 * Sends activation changes for a recipe alternate as a PUT through an injected REST client and
 * returns the response typed as RecipeAlternateDto.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients
{
    public class RecipeAlternatesClient : IRecipeAlternatesClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public RecipeAlternatesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// The parameter order differs from the path order. For alternate 3 in dairy 7 the request
        /// goes to dairies/7/recipeAlternates/3, so swapping the arguments addresses a different
        /// resource.
        /// </summary>
        public async Task<RestResult<RecipeAlternateDto>> UpdateActivationAsync(
            ulong recipeAlternateId,
            ulong dairyId,
            RecipeAlternateActivationDto recipeAlternateActivationDto)
        {
            return await _restClient.PutAsync<RecipeAlternateDto>
                ($"{BaseUri}/{dairyId}/recipeAlternates/{recipeAlternateId}",
                 recipeAlternateActivationDto);
        }
    }
}
