using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Auth;

namespace Dranovex.Api.Client
{
    /// <summary>
    /// Entry contract for callers: exposes the auth clients and how a token is obtained and
    /// refreshed.
    /// </summary>
    public interface IBaseApiClient
    {
        IAuthClient Authentication { get; }

        IOpenIdConnect OpenIdConnect { get; }

        /// <summary>
        /// When set, token refresh is expected to happen without an explicit call from the caller.
        /// </summary>
        bool AutoRefreshToken { get; set; }


        /// <summary>
        /// Authenticate API client using its <see cref="IAuthenticationStrategy"/>
        /// </summary>
        /// <param name="authenticationStrategy"><see cref="IAuthenticationStrategy"/> instance</param>
        /// <returns>The operation result.</returns> 
        Task<RestResult<LoginTokenDto>> AuthenticateAsync(IAuthenticationStrategy authenticationStrategy);
    }
}
