using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Auth;

namespace Dranovex.Api.Client
{
    /// <summary>
    /// Pluggable login step; it gets the rest client so it can make its own auth calls.
    /// </summary>
    public interface IAuthenticationStrategy
    {
        /// <summary>
        /// Authenticate the API client.
        /// </summary>
        /// <param name="restClient"><see cref="IRestClient"/> to use for the API calls</param>
        /// <returns>The async task with the <see cref="LoginTokenDto"/> as result on completion.</returns>
        Task<RestResult<LoginTokenDto>> Authenticate(IRestClient restClient);
    }
}
