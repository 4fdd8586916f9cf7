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
    public interface IOutgoingIntegrationsClient
    {
        /// <summary>
        /// Get a outgoing integrations by company.
        /// </summary>
        /// <param name="companyId">The id of the company associated with the outgoing integration.</param>
        /// <param name="outgoingIntegrationId">The Id of the outgoing integration.</param>
        /// <returns>OutgoingIntegration.</returns>
        [Get("/company/{companyId}/outgoingintegrations/{outgoingIntegrationId}")]
        Task<RestResult<OutgoingIntegrationDto>> GetOutgoingIntegrationAsync(ulong companyId, ulong outgoingIntegrationId);

        /// <summary>
        /// Get all companies within the system and currently associated outgoing integrations.
        /// </summary>   
        /// <returns>Collection of companies currently associated outgoing integrations.</returns>
        [Get("/outgoingintegrations")]
        Task<RestResult<CollectionDto<OutgoingIntegrationDto>>> GetAllOutgoingIntegrationsAsync([AliasAs("find")] string find = null, [AliasAs("includeDeleted")] bool includeDeleted = false);

        /// <summary>
        /// Gets the outgoing integration params associated with a outgoing integration.
        /// </summary>
        /// <param name="outgoingIntegrationId">The Id of the outgoing integration to which the parameter is to associated.</param>
        /// <returns>OutgoingIntegrationParams associated with a specific outgoing integration id.</returns>
        [Get("/outgoingintegrations/{outgoingIntegrationId}/params")]
        Task<RestResult<OutgoingIntegrationParametersDto>> GetOutgoingIntegrationParamsByIdAsync(ulong outgoingIntegrationId);

        /// <summary>
        /// Creates a outgoing integration for an outgoing integration partner.
        /// </summary>
        /// <param name="companyId">The id of the company associated with the company.</param>
        /// <param name="outgoingIntegrationDto">The outgoing integration object.</param>
        /// <returns>The newly created outgoing integration.</returns>
        [Post("/company/{companyId}/outgoingintegrations")]
        Task<RestResult<OutgoingIntegrationDto>> CreateOutgoingIntegrationAsync(ulong companyId, OutgoingIntegrationUpsertDto outgoingIntegrationDto);

        /// <summary>
        /// Deletes a company outgoing integration.
        /// </summary>
        /// <param name="companyId">The Id of the company.</param>
        /// <param name="outgoingIntegrationId">The Id of the outgoing integration to be deleted.</param>
        /// <returns>Boolean that indicates whether or not the deletion was successful.</returns>
        [Delete("/company/{companyId}/outgoingintegrations/{outgoingIntegrationId}")]
        Task<RestResult<bool>> DeleteOutgoingIntegrationAsync(ulong companyId, ulong outgoingIntegrationId);

        /// <summary>
        /// Undeletes a company outgoing integration.
        /// </summary>
        /// <param name="companyId">The Id of the company.</param>
        /// <param name="outgoingIntegrationId">The Id of the outgoing integration to be undeleted.</param>
        /// <returns>Boolean that indicates whether or not the undeletion was successful.</returns>
        [Put("/company/{companyId}/outgoingintegrations/{outgoingIntegrationId}/undelete")]
        Task<RestResult<bool>> UndeleteOutgoingIntegrationAsync(ulong companyId, ulong outgoingIntegrationId);

        /// <summary>
        /// Updates a company outgoing integration.
        /// </summary>
        /// <param name="companyId">The id of the company associated with the company.</param>
        /// <param name="outgoingIntegrationId">The id of the outgoing integration to update.</param>
        /// <param name="outgoingIntegrationDto">The outgoing integration object.</param>
        /// <returns>Success result.</returns>
        [Put("/company/{companyId}/outgoingintegrations/{outgoingIntegrationId}")]
        Task<RestResult<bool>> UpdateOutgoingIntegrationAsync(ulong companyId, ulong outgoingIntegrationId, OutgoingIntegrationUpsertDto outgoingIntegrationDto);

        /// <summary>
        /// Get the dairies that are currently connected to a company's outgoing integration.
        /// </summary>
        /// <param name="outgoingIntegrationId">The id of the outgoing integration.</param>
        /// <returns>OutgoingIntegrationDairies.</returns>
        [Get("/outgoingintegrations/{outgoingIntegrationId}/dairies")]
        Task<RestResult<CollectionDto<DairyDto>>> GetConnectedDairiesAsync(ulong outgoingIntegrationId);

        /// <summary>
        /// Get all of the outgoing-integration + dairy connections for a specified company.
        /// </summary>
        /// <param name="companyId">The id of the company associated with the outgoing integration.</param>
        [Get("/company/{companyId}/outgoingintegrations")]
        Task<RestResult<CollectionDto<OutgoingIntegrationDto>>> GetAllCompanyOutgoingIntegrationsAsync(ulong companyId);
    }
}
