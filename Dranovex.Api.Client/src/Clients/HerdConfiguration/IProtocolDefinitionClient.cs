using Refit;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    /// <summary>
    /// Configurable data service for protocol definition.
    /// </summary>
    public interface IProtocolDefinitionClient
    {
        /// <summary>
        /// Retrieves Protocols based on the provided query
        /// </summary>
        /// <param name="dairyId">Dairy Id</param>
        /// <param name="query">Query</param>
        [Get("/dairies/{dairyId}/configuration/protocols")]
        Task<RestResult<PaginatedResult<ProtocolDefinitionDto>>> GetProtocolDefinitionsAsync(ulong dairyId, [Query] ProtocolDefinitionsQueryDto query = null);

        /// <summary>
        /// Add a new protocol definition.
        /// </summary>
        /// <param name="dairyId">The dairy to apply protocol definitions to.</param>
        /// <param name="protocolDefinitionDto">Protocol definition object that will be added.</param>
        /// <returns>returns complete object that was created.</returns>
        [Post("/dairies/{dairyId}/configuration/protocols")]
        Task<RestResult<ProtocolDefinitionDto>> InsertProtocolDefinitionAsync(ulong dairyId, ProtocolDefinitionInsertDto protocolDefinitionDto);

        /// <summary>
        /// Update an existing protocol definition.
        /// </summary>
        /// <param name="dairyId">The dairy to apply protocol definition to.</param>
        /// <param name="protocolNumber">ProtocolNumber of the protocol definition that should be updated.</param>
        /// <param name="protocolDefinitionUpdateDto">Protocol definition object containing updated values.</param>
        /// <returns>success result.</returns>
        [Put("/dairies/{dairyId}/configuration/protocols/{protocolNumber}")]
        Task<RestResult<bool>> UpdateProtocolDefinitionAsync(ulong dairyId, ushort protocolNumber, ProtocolDefinitionUpdateDto protocolDefinitionUpdateDto);

        /// <summary>
        /// Reorders the sort order of Protocol Definitions.
        /// </summary>
        /// <param name="dairyId">The dairy to apply protocol definition to.</param>
        /// <param name="protocolOrderGroup">The new Protocol definitions order in sorted order.</param>
        /// <returns>success result.</returns>
        [Patch("/dairies/{dairyId}/configuration/protocols/order")]
        Task<RestResult<bool>> ReorderProtocolDefinitionsAsync(ulong dairyId, EntityOrderGroupDto protocolOrderGroup);
    }
}
