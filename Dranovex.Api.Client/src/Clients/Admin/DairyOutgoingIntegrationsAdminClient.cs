/*
 * Adds admin routes for one dairy's outgoing integrations to the inherited client. Every URL is
 * built as admin/dairies/{dairyId}/outgoingIntegrations, with an integration id added where one is
 * needed, and is sent through the rest client field from the base class. The list, single-fetch
 * and delete calls all share that prefix, so changing one of the three constants moves all three
 * routes.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    public class DairyOutgoingIntegrationsAdminClient : DairyOutgoingIntegrationsClient,
        IDairyOutgoingIntegrationsAdminClient
    {
        private const string BaseAdminUri = "admin";
        private const string BaseDairyUri = "dairies";
        private const string BaseOutgoingIntegrationUri = "outgoingIntegrations";

        public DairyOutgoingIntegrationsAdminClient(IRestClient restClient) : base(restClient)
        {
        }

        public async Task<RestResult<QueryResultDto<DairyOutgoingIntegrationDto>>> GetDairyOutgoingIntegrationsAsync(
            ulong dairyId,
            QueryDto queryDto)
        {
            // The query DTO renders itself to the query string, so paging and filters come from it
            // unchanged; e.g. dairy 7 gives admin/dairies/7/outgoingIntegrations?{queryString}.
            var queryString = queryDto.AsQueryString();
            return await _restClient
                .GetAsync<QueryResultDto<DairyOutgoingIntegrationDto>>(
                    $"{BaseAdminUri}/{BaseDairyUri}/{dairyId}/{BaseOutgoingIntegrationUri}?{queryString}");
        }

        public async Task<RestResult<DairyOutgoingIntegrationDto>> GetDairyOutgoingIntegrationAsync(
            ulong dairyId, ulong outgoingIntegrationId)
        {
            return await _restClient
                .GetAsync<DairyOutgoingIntegrationDto>(
                    $"{BaseAdminUri}/{BaseDairyUri}/{dairyId}/{BaseOutgoingIntegrationUri}/{outgoingIntegrationId}");
        }

        public async Task<RestResult<bool>> DeleteDairyOutgoingIntegrationAsync(
            ulong dairyId,
            ulong outgoingIntegrationId)
        {
            // The delete response is read as bool and then converted to RestResult<bool>.
            return (await _restClient.DeleteAsync<bool>(
                    $"{BaseAdminUri}/{BaseDairyUri}/{dairyId}/{BaseOutgoingIntegrationUri}/{outgoingIntegrationId}"))
                .ToBooleanRestResult();
        }
    }
}
