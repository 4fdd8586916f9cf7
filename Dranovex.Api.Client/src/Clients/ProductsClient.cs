/*
 * Lists products for a dairy, for one vendor of a dairy, or in feed form, and assigns products to
 * a vendor. Every path starts at dairies/{dairyId} and goes through the shared IRestClient.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;
using Dranovex.Api.Client.Clients.Interfaces;

namespace Dranovex.Api.Client.Clients
{
    public class ProductsClient : IProductsClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public ProductsClient(IRestClient client)
        {
            _restClient = client;
        }

        public async Task<RestResult<CollectionDto<ProductDto>>> GetByDairyAsync(ulong dairyId) => await _restClient.GetAsync<CollectionDto<ProductDto>>($"{BaseUri}/{dairyId}/products");

        /// <summary>
        /// Shares its path with AssignVendorProductsAsync: a GET here reads the vendor's products,
        /// while the POST there sends a list to the same route.
        /// </summary>
        public async Task<RestResult<CollectionDto<ProductDto>>> GetByVendorAsync(ulong dairyId, ulong vendorId) => await _restClient.GetAsync<CollectionDto<ProductDto>>($"{BaseUri}/{dairyId}/vendors/{vendorId}/products");

        public async Task<RestResult<CollectionDto<FeedProductDto>>> GetFeedProductsByDairyAsync(ulong dairyId) => await _restClient.GetAsync<CollectionDto<FeedProductDto>>($"{BaseUri}/{dairyId}/feed/products");

        /// <summary>
        /// The posted list is the request body, and only success or failure comes back, as a bool
        /// result.
        /// </summary>
        public async Task<RestResult<bool>> AssignVendorProductsAsync(ulong dairyId, ulong vendorId, IList<ProductDto> products) => (await _restClient.PostAsync<IList<ProductDto>>($"{BaseUri}/{dairyId}/vendors/{vendorId}/products", products)).ToBooleanRestResult();
    }
}
