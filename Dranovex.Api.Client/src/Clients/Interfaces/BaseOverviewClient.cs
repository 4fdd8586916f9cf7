/*
 * Base class for clients that serve a hydrated overview. It stores the rest client and route root
 * given by the subclass. Its one call reads {baseUri}/{dairyId}/overview/hydrated.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Client.RestClient;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public abstract class BaseOverviewClient
    {
        protected readonly IRestClient _restClient;
        protected readonly string _baseUri;

        /// <summary>
        /// The base route is used unchanged in the overview path, so it must not end with a slash.
        /// </summary>
        public BaseOverviewClient(IRestClient restClient, string baseUri)
        {
            _restClient = restClient;
            _baseUri = baseUri;
        }

        public async Task<RestResult<HydratedDashboardDefinitionDto>> GetHydratedOverviewAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<HydratedDashboardDefinitionDto>($"{_baseUri}/{dairyId}/overview/hydrated");
        }
    }
}
