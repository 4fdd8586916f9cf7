/*
 * Reads and manages company dashboards: single definitions, hydrated definitions, paged summaries
 * and templates, plus installing, creating, updating, reordering and deleting definitions. Each
 * method builds one route under "companies" and makes one call through the injected IRestClient.
 * Install and create return the resulting DashboardDefinitionDto. The other writes return
 * ToBooleanRestResult, so callers get a RestResult<bool>.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class CompanyDashboardsClient : ICompanyDashboardsClient
    {
        private const string BaseUri = "companies";
        private readonly IRestClient _restClient;

        public CompanyDashboardsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<DashboardDefinitionDto>> GetCompanyDashboardAsync(ulong companyId, ulong dashboardId)
        {
            var result = await _restClient.GetAsync<DashboardDefinitionDto>($"{BaseUri}/{companyId}/dashboards/{dashboardId}");

            return result;
        }

        public async Task<RestResult<HydratedDashboardDefinitionDto>> GetHydratedDashboardAsync(ulong companyId, ulong dashboardId)
        {
            // Same dashboard as GetCompanyDashboardAsync, requested through the "/hydrated"
            // sub-route and deserialized as a HydratedDashboardDefinitionDto.
            var result = await _restClient.GetAsync<HydratedDashboardDefinitionDto>($"{BaseUri}/{companyId}/dashboards/{dashboardId}/hydrated");

            return result;
        }

        /// <summary>
        /// When both DTOs are null, the path ends in a bare "summary?". When only one is present,
        /// its query string follows the "?" directly, with no "&amp;".
        /// </summary>
        public async Task<RestResult<QueryResultDto<DashboardSummaryDto>>> GetCompanyDashboardsSummaryAsync(ulong companyId, DashboardDefinitionQueryDto queryDto, SortingDto<Dranovex.Models.Sorting.DashboardSort> sortingDto)
        {
            // Either DTO may be null and then adds nothing. When both are present the two query
            // strings are joined with "&".
            var result = await _restClient.GetAsync<QueryResultDto<DashboardSummaryDto>>(
                $"{BaseUri}/{companyId}/dashboards/summary?{queryDto?.AsQueryString() ?? string.Empty}{(queryDto != null && sortingDto != null ? "&" : string.Empty)}{sortingDto?.AsQueryString() ?? string.Empty}");

            return result;
        }

        public async Task<RestResult<DashboardDefinitionDto>> InstallAsync(ulong companyId, ulong dashboardTemplateId)
        {
            // No body is posted. The template id in the path is the whole request, and the newly
            // created definition comes back as the result.
            var result = await _restClient.PostAsync<DashboardDefinitionDto>($"{BaseUri}/{companyId}/dashboards/install/{dashboardTemplateId}");

            return result;
        }

        public async Task<RestResult<bool>> UpdateCompanyDashboardDefinitionAsync(ulong companyId, ulong companyDashboardDefinitionId,
            DashboardDefinitionUpdateDto companyDashboardDefinition)
        {
            var result = await _restClient.PutAsync<DashboardDefinitionUpdateDto>($"{BaseUri}/{companyId}/dashboards/{companyDashboardDefinitionId}",
                companyDashboardDefinition);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> UpdateCompanyDashboardDefinitionIndexesAsync(ulong companyId,
            IList<DashboardDefinitionIndexUpdateDto> companyDashboardDefinitionIndexes)
        {
            // All index updates go as one list in a single PUT to the "indexes" route.
            var result =
                await _restClient.PutAsync<DashboardDefinitionIndexUpdateDto>(
                    $"{BaseUri}/{companyId}/dashboards/indexes",
                    companyDashboardDefinitionIndexes);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<CollectionDto<DashboardTemplateDto>>> GetDashboardTemplatesAsync(DomainType? domainType = null)
        {
            // A null domainType interpolates as an empty string, giving "domainType=" with no
            // value. A set value is written by its enum member name.
            var path = $"{BaseUri}/dashboards/templates/all?domainType={domainType}";

            var result = await _restClient.GetAsync<CollectionDto<DashboardTemplateDto>>(path);

            return result;
        }

        public async Task<RestResult<DashboardDefinitionDto>> CreateDashboardDefinitionAsync(ulong companyId, DashboardDefinitionCreateDto dashboardDefinition)
        {
            var result = await _restClient.PostAsync<DashboardDefinitionDto>($"{BaseUri}/{companyId}/dashboards", dashboardDefinition);

            return result;
        }

        public async Task<RestResult<bool>> DeleteDashboardDefinitionAsync(ulong companyId, ulong dashboardDefinitionId)
        {
            // The response is read as a string, and only its outcome is kept through
            // ToBooleanRestResult.
            var result = await _restClient.DeleteAsync<string>($"{BaseUri}/{companyId}/dashboards/{dashboardDefinitionId}");

            return result.ToBooleanRestResult();
        }
    }
}
