/*
 * Refit contract for report command definitions: a gallery lookup plus create, read, update,
 * delete and a filtered listing. These routes are global rather than under a dairy, so the gallery
 * call sends dairyId in the query string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IReportCommandDefinitionsClient
    {
        [Post("/commanddefinitions/report/gallery")]
        Task<RestResult<IList<GalleryCommandDefinitionDto>>> GetGalleryCommandDefinitionsAsync(ulong dairyId,
            [Body] GalleryCommandDefinitionQueryDto query = null);

        /// <summary>
        /// The QueryDto goes in the request body, while the two flags go in the query string and
        /// both default to false.
        /// </summary>
        [Get("/commanddefinitions/report")]
        Task<RestResult<QueryResultDto<ReportCommandDefinitionDto>>> GetReportCommandDefinitionsAsync(
            [Body] QueryDto query = null, bool includeDisabled = false, bool includeDeleted = false);

        [Post("/commanddefinitions/report")]
        Task<RestResult<ReportCommandDefinitionDto>> CreateAsync(
            [Body] ReportCommandDefinitionUpsertDto reportCommandDefinition);

        /// <summary>
        /// Create and update share ReportCommandDefinitionUpsertDto, and update picks its target by
        /// the id in the route.
        /// </summary>
        [Put("/commanddefinitions/report/{reportCommandDefinitionId}")]
        Task<RestResult<ReportCommandDefinitionDto>> UpdateAsync(ulong reportCommandDefinitionId,
            [Body] ReportCommandDefinitionUpsertDto reportCommandDefinition);

        [Delete("/commanddefinitions/report/{reportCommandDefinitionId}")]
        Task<RestResult<bool>> DeleteAsync(ulong reportCommandDefinitionId);

        [Get("/commanddefinitions/report/{reportCommandDefinitionId}")]
        Task<RestResult<ReportCommandDefinitionDto>> GetAsync(ulong reportCommandDefinitionId);
    }
}
