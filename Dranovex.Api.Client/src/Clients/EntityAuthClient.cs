/*
 * Exchanges an entity authorization grant for an access token: the parameters DTO is posted to
 * auth/authorizationGrant/accessToken through the injected REST client, and the typed result is
 * returned unchanged.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models.Auth;

namespace Dranovex.Api.Client.Clients
{
    public class EntityAuthClient : IEntityAuthClient
    {
        /// <summary>
        /// Route prefix, joined with a slash to the grant path in the only call.
        /// </summary>
        private const string BaseUri = "auth";
        private readonly IRestClient _restClient;

        public EntityAuthClient(IRestClient restClient) => _restClient = restClient;

        public async Task<RestResult<EntityAuthResultDto>> PerformEntityAuthorizationGrantExchangeAsync(EntityAuthParametersDto entityAuthParametersDto)
            => await _restClient.PostAsync<EntityAuthResultDto>($"{BaseUri}/authorizationGrant/accessToken", entityAuthParametersDto);
    }
}
