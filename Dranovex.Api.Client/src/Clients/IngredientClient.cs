/*
 * Reads a dairy's feed ingredients through an injected REST client, either as a filtered, paged
 * query or as one ingredient by id.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients
{
    public class IngredientClient : IIngredientsClient
    {
        /// <summary>
        /// Route prefix shared by both requests; each path puts the dairy id directly after it.
        /// </summary>
        private const string BaseUri = "dairies";

        private readonly IRestClient _restClient;

        public IngredientClient(IRestClient client)
        {
            _restClient = client;
        }

        public async Task<RestResult<QueryResultDto<IngredientDto>>> GetAsync(
            ulong dairyId,
            int page,
            int pageSize,
            string ingredientTypes = null,
            string locationNames = null,
            bool? isInRecipe = null,
            bool? isTrackingInventory = null)
        {
            // Paging and the optional filters go into one query DTO, and its AsQueryString output
            // is appended after the question mark below.
            var queryParams = new FeedIngredientQueryDto
            {
                Page = page,
                PageSize = pageSize,
                IngredientTypes = ingredientTypes,
                LocationNames = locationNames,
                IsInRecipe = isInRecipe,
                IsTrackingInventory = isTrackingInventory,
            }
                .AsQueryString();
            // With dairyId 7 the path is dairies/7/ingredients? followed by that query string, and
            // the typed result is returned as received.
            return await _restClient.GetAsync<QueryResultDto<IngredientDto>>
                ($"{BaseUri}/{dairyId}/ingredients?{queryParams}");
        }

        public async Task<RestResult<IngredientDto>> GetByIdAsync(
            ulong dairyId,
            ulong ingredientId)
        {
            // For dairyId 7 and ingredientId 42 the path is dairies/7/ingredients/42.
            return await _restClient.GetAsync<IngredientDto>
                ($"{BaseUri}/{dairyId}/ingredients/{ingredientId}");
        }
    }
}
