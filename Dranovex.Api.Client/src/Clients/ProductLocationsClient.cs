/*
 * Fetches a dairy's feed product locations by placing the dairy id into
 * feed/dairies/{dairyId}/productLocations and sending a GET through the injected IRestClient,
 * which returns the items wrapped in a CollectionDto.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;
using Dranovex.Api.Client.Clients.Interfaces;

namespace Dranovex.Api.Client.Clients
{
    public class ProductLocationsClient : IProductLocationsClient
    {
        private const string BaseUri = "feed/dairies";
        private readonly IRestClient _restClient;

        public ProductLocationsClient(IRestClient client)
        {
            _restClient = client;
        }

        public async Task<RestResult<CollectionDto<FeedProductLocationDto>>> GetFeedProductLocationsByDairyAsync(ulong dairyId) => await _restClient.GetAsync<CollectionDto<FeedProductLocationDto>>($"{BaseUri}/{dairyId}/productLocations");
    }
}
