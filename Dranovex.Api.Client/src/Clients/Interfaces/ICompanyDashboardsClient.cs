/*
 * Declares the asynchronous dashboard operations for one company: reading definitions plain or
 * hydrated, listing summaries, installing from a template, creating, updating, reordering and
 * deleting definitions. Templates are fetched without a company id, then installed into a company
 * by template id through InstallAsync. Every call returns a Task wrapping a RestResult.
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
    public interface ICompanyDashboardsClient
    {
        Task<RestResult<DashboardDefinitionDto>> GetCompanyDashboardAsync(ulong companyId, ulong dashboardId);
        /// <summary>
        /// Same ids as GetCompanyDashboardAsync, but the result is a HydratedDashboardDefinitionDto
        /// instead of the plain definition.
        /// </summary>
        Task<RestResult<HydratedDashboardDefinitionDto>> GetHydratedDashboardAsync(ulong companyId, ulong dashboardId);
        /// <summary>
        /// The query and sorting both default to null, so callers can omit either one.
        /// </summary>
        Task<RestResult<QueryResultDto<DashboardSummaryDto>>> GetCompanyDashboardsSummaryAsync(ulong companyId, DashboardDefinitionQueryDto queryDto = null, SortingDto<DashboardSort> sortingDto = null);
        /// <summary>
        /// Returns the definition that the template installed into the company.
        /// </summary>
        Task<RestResult<DashboardDefinitionDto>> InstallAsync(ulong companyId, ulong dashboardTemplateId);
        Task<RestResult<bool>> UpdateCompanyDashboardDefinitionAsync(ulong companyId, ulong companyDashboardDefinitionId, DashboardDefinitionUpdateDto companyDashboardDefinition);
        /// <summary>
        /// Takes a list of index updates in one call, so several dashboards can be reordered at
        /// once.
        /// </summary>
        Task<RestResult<bool>> UpdateCompanyDashboardDefinitionIndexesAsync(ulong companyId, IList<DashboardDefinitionIndexUpdateDto> dashboardDefinitionIndexesDto);
        /// <summary>
        /// Not scoped to a company. domainType is nullable and defaults to null, so callers can
        /// omit it.
        /// </summary>
        Task<RestResult<CollectionDto<DashboardTemplateDto>>> GetDashboardTemplatesAsync(DomainType? domainType = null);
        Task<RestResult<DashboardDefinitionDto>> CreateDashboardDefinitionAsync(ulong companyId, DashboardDefinitionCreateDto dashboardDefinition);
        Task<RestResult<bool>> DeleteDashboardDefinitionAsync(ulong companyId, ulong dashboardDefinitionId);
    }
}
