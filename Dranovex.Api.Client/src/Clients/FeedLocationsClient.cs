using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients
{
    /// <summary>
    ///     Client for feed locations endpoint.
    /// </summary>
    public class FeedLocationsClient : IFeedLocationsClient
    {
        /// <summary>
        /// Routes are built as "dairies/{dairyId}/feedLocations".
        /// </summary>
        private const string BaseUri = "dairies";

        /// <summary>
        /// Shared rest client passed in by the caller; this class does not create or dispose it.
        /// </summary>
        private readonly IRestClient _restClient;

        /// <summary>
        ///     Initializes a new instance of the <see cref="FeedLocationsClient" /> class,
        ///     ready for accessing the feed location rest api.
        /// </summary>
        /// <param name="restClient">The rest client to use.</param>
        public FeedLocationsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        ///     Gets feed locations for the specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier to retrieve feed locations for.</param>
        /// <returns>The rest result of the http query executed.</returns>
        public async Task<RestResult<CollectionDto<FeedLocationDto>>> GetAsync(ulong dairyId)
        {
            // No query string is added, so every feed location for the dairy is requested.
            return await _restClient.GetAsync<CollectionDto<FeedLocationDto>>($"{BaseUri}/{dairyId}/feedLocations");
        }
    }
}
