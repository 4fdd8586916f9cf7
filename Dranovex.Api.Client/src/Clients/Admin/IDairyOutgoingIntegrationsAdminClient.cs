/*
 * Builds on the dairy outgoing integrations client with list, fetch and delete calls. Each call is
 * scoped by dairyId, and the single-item calls also take outgoingIntegrationId. The list is paged
 * through a QueryDto.
 */
using System.Threading.Tasks;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.Clients.Interfaces;

namespace Dranovex.Api.Client.Clients.Admin
{
    public interface IDairyOutgoingIntegrationsAdminClient: IDairyOutgoingIntegrationsClient
    {
        Task<RestResult<QueryResultDto<DairyOutgoingIntegrationDto>>> GetDairyOutgoingIntegrationsAsync(ulong dairyId, QueryDto queryDto);

        Task<RestResult<DairyOutgoingIntegrationDto>> GetDairyOutgoingIntegrationAsync(ulong dairyId, ulong outgoingIntegrationId);

        Task<RestResult<bool>> DeleteDairyOutgoingIntegrationAsync(ulong dairyId, ulong outgoingIntegrationId);
    }
}
