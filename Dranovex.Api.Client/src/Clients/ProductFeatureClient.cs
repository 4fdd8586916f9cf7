/*
 * Wraps the product feature endpoints of the REST API. Each method builds a path under
 * productFeatures, sends it through the injected IRestClient and hands back its RestResult, so
 * paging, fetching by id, insert and update all share one client.
 */
namespace Dranovex.Api.Client.Clients
{
    using System.Threading.Tasks;
    using Interfaces;
    using RestClient;
    using Result;
    using Shared.Models;
    using Shared.Models.Ops;

    public class ProductFeatureClient : IProductFeatureClient
    {
        /* Request Uris */
        private const string BaseUri = "productFeatures";
        
        /* Initialized at construction */
        private readonly IRestClient _restClient;

        #region Ctor
        public ProductFeatureClient(IRestClient restClient)
        {
            _restClient = restClient;
        }
        #endregion

        /// <summary>
        /// The paging dto is serialized into the query string, giving productFeatures?{query}, and
        /// one page comes back wrapped in QueryResultDto.
        /// </summary>
        public async Task<RestResult<QueryResultDto<ProductFeatureBundleDto>>> GetProductFeaturesAsync(PaginationQueryDto paginationQueryDto) =>
            await _restClient.GetAsync<QueryResultDto<ProductFeatureBundleDto>>($"productFeatures?{paginationQueryDto.AsQueryString()}");

        public async Task<RestResult<ProductFeatureBundleDto>> GetProductFeatureByIdAsync(ulong productFeatureId) =>
            await _restClient.GetAsync<ProductFeatureBundleDto>($"{BaseUri}/{productFeatureId}");

        public async Task<RestResult<ProductFeatureBundleDto>> InsertProductFeatureAsync(ProductFeatureBundleUpsertDto productFeatureBundleDto) =>
            await _restClient.PostAsync<ProductFeatureBundleDto>(BaseUri, productFeatureBundleDto);

        /// <summary>
        /// The put response is typed as the upsert dto but is reduced to a RestResult&lt;bool&gt;,
        /// so callers learn only whether the update went through.
        /// </summary>
        public async Task<RestResult<bool>> UpdateProductFeatureAsync(ulong productFeatureId, ProductFeatureBundleUpsertDto productFeatureBundleDto) =>
            (await _restClient.PutAsync<ProductFeatureBundleUpsertDto>($"{BaseUri}/{productFeatureId}", productFeatureBundleDto)).ToBooleanRestResult();

    }
}
