using Refit;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    /// <summary>
    /// DranovexApi client, handles communication by calling Dranovex Api.
    /// </summary>
    public interface IOutgoingIntegrationsEndpointsClient
    {
        /// <summary>
        /// Get specific outgoing integration endpoint  by Id.
        /// </summary>
        /// <param name="outgoingIntegrationId">Outgoing integration id</param>
        /// <param name="endpointId">Endpoint id</param>
        /// <returns>OutgoingIntegrationEndpointDto</returns>
        [Get("/outgoingintegrations/{outgoingIntegrationId}/endpoints/{endpointId}")]
        Task<RestResult<OutgoingIntegrationEndpointDto>> GetEndpointByIdAsync(ulong outgoingIntegrationId, ulong endpointId);

        /// <summary>
        /// Get all endpoints for outgoing integration by outgoing integration Id.
        /// </summary>
        /// <param name="outgoingIntegrationId">Outgoing integration id</param>
        /// <returns>Collection of OutgoingIntegrationEndpointDto</returns>
        [Get("/outgoingintegrations/{outgoingIntegrationId}/endpoints")]
        Task<RestResult<CollectionDto<OutgoingIntegrationEndpointDto>>> GetOutgoingIntegrationsEndpointsAsync(ulong outgoingIntegrationId);

        /// <summary>
        /// Delete outgoing integration endpoint by Id.
        /// </summary>
        /// <param name="outgoingIntegrationId">Outgoing integration id</param>
        /// <param name="endpointId">Endpoint id</param>
        [Delete("/outgoingintegrations/{outgoingIntegrationId}/endpoints/{endpointId}")]
        Task<RestResult<OutgoingIntegrationEndpointDto>> DeleteEndpointByIdAsync(ulong outgoingIntegrationId, ulong endpointId);

        /// <summary>
        /// Create the endpoint for the outgoing integration.
        /// </summary>
        /// <param name="outgoingIntegrationEndpointUpsertDto">New outgoing integration</param>
        /// <returns>Created Endpoint object.</returns>
        [Post("/outgoingintegrations/{outgoingIntegrationId}/endpoints")]
        Task<RestResult<OutgoingIntegrationEndpointDto>> CreateOutgoingIntegrationEndpointAsync(OutgoingIntegrationEndpointUpsertDto outgoingIntegrationEndpointUpsertDto);


        /// <summary>
        /// Updates the endpoint for the company outgoing integration.
        /// </summary>
        /// <param name="outgoingIntegrationEndpointUpsertDto">Updated outgoing integration.</param>
        ///<returns>Updated Endpoint object.</returns>
        [Put("/outgoingintegrations/{outgoingIntegrationId}/endpoints/{endpointId}")]
        Task<RestResult<OutgoingIntegrationEndpointDto>> UpdateOutgoingIntegrationEndpointAsync(OutgoingIntegrationEndpointUpsertDto outgoingIntegrationEndpointUpsertDto);


        /// <summary>
        /// undeletes an endpoint based on it's endpoint ID.
        /// </summary>
        /// <param name="outgoingIntegrationId">outgoing Integration id that the endpoint is associated with</param>
        /// <param name="endpointId">id of the endpoint to undelete.</param>
        /// <returns>Undeleted endpoint details.</returns>
        [Put("/outgoingintegrations/{outgoingIntegrationId}/endpoints/{endpointId}/undelete")]
        Task<RestResult<OutgoingIntegrationEndpointDto>> UndeleteEndpointByIdAsync(ulong outgoingIntegrationId, ulong endpointId);
    }
}
