using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients
{
    /// <summary>
    ///     Client for feed vendors endpoint.
    /// </summary>
    public class FeedVendorsClient : IFeedVendorsClient
    {
        /// <summary>
        /// All three of this client's routes hang under "dairies", e.g. "dairies/7/vendors".
        /// </summary>
        private const string BaseUri = "dairies";

        /// <summary>
        /// Supplied by the constructor and never replaced, so every request shares this rest
        /// client.
        /// </summary>
        private readonly IRestClient _restClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedVendorsClient" /> class,
        /// ready for accessing the vendors rest api.
        /// </summary>
        /// <param name="restClient">The rest client to use.</param>
        public FeedVendorsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Gets vendors for the specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="includeProducts">If set to <c>true</c> includes products.</param>
        /// <returns>The collection of vendors.</returns>
        public async Task<RestResult<CollectionDto<VendorDto>>> GetAsync(
            ulong dairyId, bool includeProducts = false)
        {
            // The flag is always sent, so a call with the default still adds
            // "includeProducts=False", since a C# bool formats as "True" or "False".
            return await _restClient.GetAsync<CollectionDto<VendorDto>>($"{BaseUri}/{dairyId}/vendors?includeProducts={includeProducts}");
        }
    }
}
