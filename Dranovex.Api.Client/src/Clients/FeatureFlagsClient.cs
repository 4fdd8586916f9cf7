/*
 * Reads and saves feature flags through the dairies routes. One call lists flags with no dairy id,
 * one lists a given dairy's flags, and one puts a FeatureFlagsDto for a dairy. Flags come back as
 * a collection of strings, and the save returns only a bool result.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class FeatureFlagsClient : IFeatureFlagsClient
    {
        private readonly IRestClient _restClient;

        public FeatureFlagsClient(IRestClient restClient) => _restClient = restClient;

        public async Task<RestResult<CollectionDto<string>>> GetDairyFeatureFlagsAsync()
            => await _restClient.GetAsync<CollectionDto<string>>($"dairies/featureFlags");

        public async Task<RestResult<CollectionDto<string>>> GetDairyFeaturesAsync(ulong dairyId)
            => await _restClient.GetAsync<CollectionDto<string>>($"dairies/{dairyId}/featureFlags");

        public async Task<RestResult<bool>> SaveDairyFeatureFlagsAsync(ulong dairyId, FeatureFlagsDto featureFlags)
        {
            var response = await _restClient.PutAsync<bool>($"dairies/{dairyId}/featureFlags", featureFlags);

            return response.ToBooleanRestResult();
        }
    }
}
