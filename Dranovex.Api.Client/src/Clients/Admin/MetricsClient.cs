/*
 * Fetches a single system overview from metrics/system/overview through the injected rest client
 * and passes back its result unchanged; the class holds no other state.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients.Admin
{
    public class MetricsClient : IMetricsClient
    {
        private const string BaseMetricsUri = "metrics";

        private readonly IRestClient _restClient;

        public MetricsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<SystemOverviewDto>> GetSystemOverviewAsync()
        {
            return await _restClient.GetAsync<SystemOverviewDto>($"{BaseMetricsUri}/system/overview");
        }
    }
}
