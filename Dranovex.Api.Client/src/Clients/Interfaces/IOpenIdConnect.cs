/*
 * Declares two GETs against an OpenID Connect provider, implemented by Refit: the discovery
 * document at the standard well-known path and the JSON Web Key Set at /op/jwks.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Auth;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IOpenIdConnect
    {
        [Get("/.well-known/openid-configuration")]
        Task<RestResult<OpenIdConfigurationDto>> GetOpenIDConfigurationAsync();

        [Get("/op/jwks")]
        Task<RestResult<JsonWebKeySetDto>> GetJsonWebKeySetAsync();
    }
}
