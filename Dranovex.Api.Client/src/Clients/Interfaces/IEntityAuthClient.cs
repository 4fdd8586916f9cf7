/*
 * Single Refit call that POSTs entity authorization parameters as a JSON body to /entityauth and
 * returns the exchange result DTO.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Auth;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IEntityAuthClient
    {
        [Post("/entityauth")]
        Task<RestResult<EntityAuthResultDto>> PerformEntityAuthorizationGrantExchangeAsync([Body] EntityAuthParametersDto entityAuthParametersDto);
    }
}
