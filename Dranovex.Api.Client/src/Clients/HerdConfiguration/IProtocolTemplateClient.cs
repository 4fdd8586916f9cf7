using Refit;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    /// <summary>
    /// Configurable data service for protocol templates.
    /// </summary>
    public interface IProtocolTemplateClient
    {
        /// <summary>
        /// Gets a protocol template by id.
        /// </summary>
        /// <param name="protocolTemplateId">The id of the protocol template to get.</param>
        /// <returns>A protocol template dto.</returns>
        [Get("/protocols/{protocolTemplateId}")]
        Task<RestResult<ProtocolTemplateDto>> GetProtocolTemplateAsync(ulong protocolTemplateId);

        /// <summary>
        /// Gets a paginated result of protocol templates.
        /// </summary>
        /// <param name="includeDisabled">A boolean representing whether to include disabled protocol templates.</param>
        /// <param name="includeDeleted">A boolean representing whether to include deleted protocol templates.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="page">The page number.</param>
        /// <returns>A protocol template result.</returns>
        [Get("/protocols")]
        Task<RestResult<PaginatedResult<ProtocolTemplateDto>>> GetProtocolsAsync(bool includeDisabled, bool includeDeleted, int protocolType, int pageSize, int page);

        /// <summary>
        /// Creates a protocol template.
        /// </summary>
        /// <param name="protocolTemplate">The protocol template to create.</param>
        /// <returns>A rest result.</returns>
        [Post("/protocols")]
        Task<RestResult<ProtocolTemplateDto>> CreateAsync(ProtocolTemplateDto protocolTemplate);

        /// <summary>
        /// Deletes a protocol template
        /// </summary>
        /// <param name="protocolTemplateId">THe id of the protocol template to delete.</param>
        /// <returns>A rest result.</returns>
        [Delete("/protocols/{protocolTemplateId}")]
        Task<RestResult<bool>> DeleteProtocolTemplateAsync(ulong protocolTemplateId);

        /// <summary>
        /// Un-deletes a protocol template
        /// </summary>
        /// <param name="protocolTemplateId">The id of the protocol template to un-delete.</param>
        /// <returns>A rest result.</returns>
        [Put("/protocols/{protocolTemplateId}/undelete")]
        Task<RestResult<bool>> UndeleteProtocolTemplateAsync(ulong protocolTemplateId);

        /// <summary>
        /// Updates a protocol template.
        /// </summary>
        /// <param name="protocolTemplate">The protocol template to update.</param>
        /// <returns>A rest result.</returns>
        [Put("/protocols/{protocolTemplate.Id}")]
        Task<RestResult<ProtocolTemplateDto>> UpdateAsync(ProtocolTemplateDto protocolTemplate);

        /// <summary>
        /// Gets a list of protocol templates based on a protocol dairy.
        /// </summary>
        /// <param name="dairyId">The id of the protocol dairy.</param>
        /// <returns>A list of protocol templates.</returns>
        [Get("/dairies/{dairyId}/protocols/templates")]
        Task<RestResult<CollectionDto<ProtocolTemplateDto>>> GetProtocolTemplatesAsync(ulong dairyId);
    }
}
