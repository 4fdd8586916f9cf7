using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;
using System.Threading.Tasks;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    /// <summary>
    /// Configurable data service for breedingCodeDefinition.
    /// </summary>
    public interface IBreedingCodeDefinitionClient
    {
        /// <summary>
        /// Get breedingCodeDefinitions.
        /// </summary>
        /// <param name="dairyId">The dairy to get committed breedingCodeDefinitions for.</param>
        /// <returns>returns committed breedingCodeDefinitions.</returns>
        [Get("/dairies/{dairyId}/configuration/breedingcode")]
        Task<RestResult<CollectionDto<BreedingCodeDefinitionDto>>> GetBreedingCodeDefinitionsAsync(ulong dairyId);

        /// <summary>
        /// Insert a new breedingCode definition.
        /// </summary>
        /// <param name="dairyId">The dairy to get working breedingCodeDefinitions for.</param>
        /// <param name="breedingCodeDefinition">breedingCodeDefinition object that will be added.</param>
        /// <returns>returns complete object that was created.</returns>
        [Post("/dairies/{dairyId}/configuration/breedingcode")]
        Task<RestResult<BreedingCodeDefinitionDto>> InsertBreedingCodeDefinitionAsync(ulong dairyId, BreedingCodeDefinitionInsertDto breedingCodeDefinition);

        /// <summary>
        /// Update an existing breedingCodeDefinition definition.
        /// </summary>
        /// <param name="dairyId">The dairy to get working breedingCodeDefinitions.</param>
        /// <param name="breedingCode">Breeding Code to update.</param>
        /// <param name="breedingCodeDefinition">breedingCodeDefinition object containing updated values.</param>
        /// <returns>success result.</returns>
        [Put("/dairies/{dairyId}/configuration/breedingcode/{breedingCode}")]
        Task<RestResult<bool>> UpdateBreedingCodeDefinitionAsync(ulong dairyId, char breedingCode, BreedingCodeDefinitionUpdateDto breedingCodeDefinition);

        /// <summary>
        /// Delete an existing breedingCode definition.
        /// </summary>
        /// <param name="dairyId">The dairy to apply breedingCodeDefinitions.</param>
        /// <param name="breedingCode">Breeding Code to delete.</param>
        /// <returns>success result.</returns>
        [Delete("/dairies/{dairyId}/configuration/breedingcode/{breedingCode}")]
        Task<RestResult<bool>> DeleteBreedingCodeDefinitionAsync(ulong dairyId, char breedingCode);
    }
}
