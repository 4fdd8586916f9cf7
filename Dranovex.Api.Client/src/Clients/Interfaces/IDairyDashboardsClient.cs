/*
 * Declares the asynchronous dashboard operations for one dairy: creating, updating, deleting and
 * reordering definitions, reading them plain or hydrated, listing summaries, installing from
 * templates, and reading the dairy's overview. It has the same shape as the company dashboard
 * calls but is keyed by dairy id, and adds the overview reads. Templates are listed without a
 * dairy id and installed by template id. Every call returns a Task wrapping a RestResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairyDashboardsClient
    {
        Task<RestResult<DashboardDefinitionDto>> CreateDairyDashboardDefinitionAsync(ulong dairyId, DashboardDefinitionCreateDto dairyDashboardDefinition);
        Task<RestResult<bool>> UpdateDairyDashboardDefinitionAsync(ulong dairyId, ulong dairyDashboardDefinitionId, DashboardDefinitionUpdateDto dairyDashboardDefinition);
        Task<RestResult<bool>> DeleteDairyDashboardDefinitionAsync(ulong dairyId, ulong dashboardDefinitionId);
        /// <summary>
        /// Returns a DashboardOverviewDto. The next method reads the overview as a
        /// HydratedDashboardDefinitionDto instead.
        /// </summary>
        Task<RestResult<DashboardOverviewDto>> GetDairyOverviewAsync(ulong dairyId);
        Task<RestResult<HydratedDashboardDefinitionDto>> GetHydratedOverviewAsync(ulong dairyId);
        Task<RestResult<DashboardDefinitionDto>> InstallAsync(ulong dairyId, ulong dashboardTemplateId);
        /// <summary>
        /// Not scoped to a dairy. domainType is nullable and defaults to null.
        /// </summary>
        Task<RestResult<CollectionDto<DashboardTemplateDto>>> GetDashboardTemplatesAsync(DomainType? domainType = null);

        /// <summary>
        /// The query and sorting both default to null, so either can be omitted.
        /// </summary>
        Task<RestResult<QueryResultDto<DashboardSummaryDto>>> GetDashboardsSummaryAsync(ulong dairyId, DashboardDefinitionQueryDto queryDto = null, SortingDto<DashboardSort> sortingDto = null);
        Task<RestResult<DashboardDefinitionDto>> GetDashboardAsync(ulong dairyId, ulong dashboardDefinitionId);
        Task<RestResult<HydratedDashboardDefinitionDto>> GetHydratedDashboardAsync(ulong dairyId, ulong dashboardDefinitionId);
        /// <summary>
        /// Takes a list of index updates, so several dashboards can be reordered in one call.
        /// </summary>
        Task<RestResult<bool>> UpdateDairyDashboardDefinitionIndexesAsync(ulong dairyId, IList<DashboardDefinitionIndexUpdateDto> dashboardDefinitionIndexesDto);
    }
}
