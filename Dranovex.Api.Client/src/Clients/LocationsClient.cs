/*
 * Reads feed storage locations for a dairy through the injected IRestClient, either all of them or
 * only those linked to one product, and returns the RestResult unchanged.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;
using Dranovex.Models.Feed;

namespace Dranovex.Api.Client.Clients
{
    public class LocationsClient : ILocationsClient
    {
        private const string BaseUri = "dairies";

        private readonly IRestClient _restClient;

        public LocationsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// includeProducts is written as True or False in the query, e.g.
        /// dairies/7/locations?includeProducts=False by default.
        /// </summary>
        public async Task<RestResult<CollectionDto<LocationDto>>> GetAsync(ulong dairyId, bool includeProducts = false)
        {
            var result =
                await _restClient.GetAsync<CollectionDto<LocationDto>>($"{BaseUri}/{dairyId}/locations?includeProducts={includeProducts}");
            return result;
        }

        /// <summary>
        /// productType goes into the path in its string form, between 'products' and the product
        /// id.
        /// </summary>
        public async Task<RestResult<CollectionDto<LocationDto>>> GetByProductAsync(ulong dairyId, ProductType productType, ulong productId)
        {
            var result =
                await _restClient.GetAsync<CollectionDto<LocationDto>>($"{BaseUri}/{dairyId}/products/{productType}/{productId}/locations");
            return result;
        }
    }
}
