using Refit;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    /// <summary>
    /// Configurable data service for DisposalCodeDefinition.
    /// </summary>
    public interface IDisposalCodeDefinitionClient
    {
        /// <summary>
        /// Get disposal code definitions.
        /// </summary>
        /// <param name="dairyId">The dairy to get committed DisposalCodeDefinitions for.</param>
        /// <returns>returns committed DisposalCodeDefinitions.</returns>
        [Get("/dairies/{dairyId}/configuration/disposalcodes")]
        Task<RestResult<CollectionDto<DisposalCodeDefinitionDto>>> GetDisposalCodeDefinitionsAsync(ulong dairyId);

        /// <summary>
        /// Insert a new disposal code definition.
        /// </summary>
        /// <param name="dairyId">The dairy to get working DisposalCodeDefinitions for.</param>
        /// <param name="disposalCodeDefinitionInsertDto">DisposalCodeDefinition object that will be added.</param>
        /// <returns>returns complete object that was created.</returns>
        [Post("/dairies/{dairyId}/configuration/disposalcodes")]
        Task<RestResult<DisposalCodeDefinitionDto>> InsertDisposalCodeDefinitionAsync(ulong dairyId, DisposalCodeDefinitionInsertDto disposalCodeDefinitionInsertDto);

        /// <summary>
        /// Update an existing DisposalCodeDefinition definition.
        /// </summary>
        /// <param name="dairyId">The dairy to get working DisposalCodeDefinitions.</param>
        /// <param name="disposalCode">disposal code to update.</param>
        /// <param name="disposalCodeDefinitionUpdateDto">DisposalCodeDefinition object containing updated values.</param>
        /// <returns>success result.</returns>
        [Put("/dairies/{dairyId}/configuration/disposalcodes/{disposalCode}")]
        Task<RestResult<bool>> UpdateDisposalCodeDefinitionAsync(ulong dairyId, int disposalCode, DisposalCodeDefinitionUpdateDto disposalCodeDefinitionUpdateDto);

        /// <summary>
        /// Delete an existing DisposalCode definition.
        /// </summary>
        /// <param name="dairyId">The dairy to apply DisposalCodeDefinitions.</param>
        /// <param name="disposalCode">disposal code to delete.</param>
        /// <returns>success result.</returns>
        [Delete("/dairies/{dairyId}/configuration/disposalcodes/{disposalCode}")]
        Task<RestResult<bool>> DeleteDisposalCodeDefinitionAsync(ulong dairyId, int disposalCode);
    }
}
