/*
 * Fetches the server's OpenID Connect discovery document and its JSON Web Key Set from paths under
 * .well-known. Each is a single GET through the injected IRestClient, with no parameters and no
 * stored state.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Auth;

namespace Dranovex.Api.Client.Clients
{
    public class OpenIdConnect : IOpenIdConnect
    {
        private const string BaseUri = ".well-known";
        
        private readonly IRestClient _restClient;

        public OpenIdConnect(IRestClient restClient)
        {
            _restClient = restClient;
        }
        
        public async Task<RestResult<OpenIdConfigurationDto>> GetOpenIDConfigurationAsync()
        {
            var result = await _restClient.GetAsync<OpenIdConfigurationDto>($"{BaseUri}/openid-configuration");
            return result;
        }
        
        public async Task<RestResult<JsonWebKeySetDto>> GetJsonWebKeySetAsync()
        {
            // The key set is read from the fixed path jwks.json in the same folder, not from a
            // location taken from the discovery document.
            var result = await _restClient.GetAsync<JsonWebKeySetDto>($"{BaseUri}/jwks.json");
            return result;
        }
    }
}
