/*
 * Lists, fetches and adjusts a dairy's ingredient locations through an injected REST client,
 * building each path under the dairies route. The dry matter adjustment is the only call here that
 * sends a body, and its result is converted before it is returned.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients
{
    public class IngredientLocationsClient : IIngredientLocationsClient
    {
        private const string BaseUri = "dairies";

        private readonly IRestClient _restClient;

        public IngredientLocationsClient(IRestClient client)
        {
            _restClient = client;
        }

        /// <summary>
        /// No paging parameters are sent, and the result comes back as one collection.
        /// </summary>
        public async Task<RestResult<CollectionDto<IngredientLocationDto>>> GetAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<IngredientLocationDto>>
                ($"{BaseUri}/{dairyId}/ingredientLocations");
        }

        public async Task<RestResult<IngredientLocationDto>> GetByIdAsync(
            ulong dairyId,
            ulong ingredientLocationId)
        {
            return await _restClient.GetAsync<IngredientLocationDto>
                ($"{BaseUri}/{dairyId}/ingredientLocations/{ingredientLocationId}");
        }

        /// <summary>
        /// The change is posted to a dryMatterAdjustment sub-path rather than to the location
        /// itself; for location 5 of dairy 7 it goes to
        /// dairies/7/ingredientLocations/5/dryMatterAdjustment.
        /// </summary>
        public async Task<RestResult<bool>> AdjustDryMatterPercentAsync(
            ulong dairyId,
            ulong ingredientLocationId,
            decimal newDryMatterPercent)
        {
            var dryMatterAdjustment = new DryMatterAdjustmentDto
            {
                DryMatterPercent = newDryMatterPercent
            };
            RestResult<bool> response = await _restClient.PostAsync<bool>(
                $"{BaseUri}/{dairyId}/ingredientLocations/{ingredientLocationId}/dryMatterAdjustment",
                dryMatterAdjustment);

            // Callers receive the post result after ToBooleanRestResult has converted it, not the
            // raw response.
            return response.ToBooleanRestResult();
        }

        /// <summary>
        /// This path is reached from the ingredient side,
        /// dairies/{dairyId}/ingredients/{ingredientId}/ingredientLocations, so it lists the
        /// locations for that one ingredient.
        /// </summary>
        public async Task<RestResult<CollectionDto<IngredientLocationDto>>> GetByIngredientAsync(
            ulong dairyId,
            ulong ingredientId)
        {
            return await _restClient.GetAsync<CollectionDto<IngredientLocationDto>>
                ($"{BaseUri}/{dairyId}/ingredients/{ingredientId}/ingredientLocations");
        }
    }
}
