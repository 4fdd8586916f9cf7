/*
 * Reads and writes the feature sets tied to a dairy or to a dairy product type, building paths
 * under dairies and passing them to the shared IRestClient.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class ProductFeatureManagementClient : IProductFeatureManagementClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public ProductFeatureManagementClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<DairyFeaturesDto>> GetProductTypeFeaturesAsync(ulong dairyId) => await _restClient.GetAsync<DairyFeaturesDto>($"{BaseUri}/{dairyId}/features");

        /// <summary>
        /// The enum is interpolated by its member name, so the route takes the form
        /// dairies/features/{member name} and is the same route the update below uses.
        /// </summary>
        public async Task<RestResult<DairyFeaturesDto>> GetByProductTypeAsync(DairyProductType dairyProductType) => await _restClient.GetAsync<DairyFeaturesDto>($"{BaseUri}/features/{dairyProductType}");

        /// <summary>
        /// The response body is typed as string and collapsed to a bool result.
        /// </summary>
        public async Task<RestResult<bool>> UpdateProductTypeAsync(DairyProductType dairyProductType, ProductTypeFeaturesDto productTypeFeature) =>
            (await _restClient.PutAsync<string>($"{BaseUri}/features/{dairyProductType}", productTypeFeature)).ToBooleanRestResult();
    }
}
