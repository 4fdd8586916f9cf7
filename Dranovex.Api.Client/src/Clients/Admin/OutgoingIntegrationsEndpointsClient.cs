/*
 * Handles the endpoints of one outgoing integration, all under
 * admin/outgoingIntegrations/{outgoingIntegrationId}/endpoints, with an endpoint id added for
 * single-endpoint calls. Fetch, delete and undelete address an endpoint by both ids, and list
 * takes only the integration id. Create and update take the integration id from the upsert DTO
 * itself, so that DTO must carry it before the call. Every method returns the rest client's typed
 * result without conversion, so delete and undelete yield an endpoint DTO rather than a boolean.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    public class OutgoingIntegrationsEndpointsClient : IOutgoingIntegrationsEndpointsClient
    {
        private const string BaseAdminUri = "admin";
        private const string BaseOutgoingIntegrationsUri = "outgoingIntegrations";

        private readonly IRestClient _restClient;

        public OutgoingIntegrationsEndpointsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<OutgoingIntegrationEndpointDto>> GetEndpointByIdAsync(
            ulong outgoingIntegrationId, ulong endpointId)
        {

            return await _restClient
                .GetAsync<OutgoingIntegrationEndpointDto>(
                    $"{BaseAdminUri}/{BaseOutgoingIntegrationsUri}/{outgoingIntegrationId}/endpoints/{endpointId}");
        }

        public async Task<RestResult<OutgoingIntegrationEndpointDto>> DeleteEndpointByIdAsync(
            ulong outgoingIntegrationId, ulong endpointId)
        {
            // The delete response is deserialised as an endpoint DTO, unlike the company-level
            // deletes, which convert to bool.
            return await _restClient
                .DeleteAsync<OutgoingIntegrationEndpointDto>(
                    $"{BaseAdminUri}/{BaseOutgoingIntegrationsUri}/{outgoingIntegrationId}/endpoints/{endpointId}");

        }

        public async Task<RestResult<OutgoingIntegrationEndpointDto>> UndeleteEndpointByIdAsync(
            ulong outgoingIntegrationId, ulong endpointId)
        {
            return await _restClient
                .PostAsync<OutgoingIntegrationEndpointDto>(
                    $"{BaseAdminUri}/{BaseOutgoingIntegrationsUri}/{outgoingIntegrationId}/endpoints/{endpointId}/undelete", null);
        }

        public async Task<RestResult<CollectionDto<OutgoingIntegrationEndpointDto>>> GetOutgoingIntegrationsEndpointsAsync(
            ulong outgoingIntegrationId)
        {
            return await _restClient
                .GetAsync<CollectionDto<OutgoingIntegrationEndpointDto>>(
                   $"{BaseAdminUri}/{BaseOutgoingIntegrationsUri}/{outgoingIntegrationId}/endpoints");
        }

        public async Task<RestResult<OutgoingIntegrationEndpointDto>> CreateOutgoingIntegrationEndpointAsync(
            OutgoingIntegrationEndpointUpsertDto outgoingIntegrationEndpointUpsertDto)
        {
            return await _restClient
                .PostAsync<OutgoingIntegrationEndpointDto>(
                    $"{BaseAdminUri}/{BaseOutgoingIntegrationsUri}/{outgoingIntegrationEndpointUpsertDto.OutgoingIntegrationId}/endpoints", outgoingIntegrationEndpointUpsertDto);
        }

        public async Task<RestResult<OutgoingIntegrationEndpointDto>> UpdateOutgoingIntegrationEndpointAsync(
            OutgoingIntegrationEndpointUpsertDto outgoingIntegrationEndpointUpsertDto)
        {
            return await _restClient
                .PutAsync<OutgoingIntegrationEndpointDto>(
                    $"{BaseAdminUri}/{BaseOutgoingIntegrationsUri}/{outgoingIntegrationEndpointUpsertDto.OutgoingIntegrationId}/endpoints", outgoingIntegrationEndpointUpsertDto);
        }
    }
}
