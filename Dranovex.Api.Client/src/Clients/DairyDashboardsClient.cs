/*
 * Wraps the dairy dashboard endpoints: create, update, reorder, delete and read dashboard
 * definitions, install one from a template, and list templates and summaries. The constructor
 * gives BaseOverviewClient the rest client and the "dairies" root. Each method reads the inherited
 * _restClient and _baseUri to build one relative route and send one request. Updates, reordering
 * and deletes are reduced to RestResult<bool> by ToBooleanRestResult, while create and install
 * return the resulting DashboardDefinitionDto.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients
{
    public class DairyDashboardsClient : BaseOverviewClient, IDairyDashboardsClient
    {
        /// <summary>
        /// Passes "dairies" as the base route, so every route below that uses _baseUri starts with
        /// that segment.
        /// </summary>
        public DairyDashboardsClient(IRestClient restClient) : base(restClient, "dairies")
        {
        }

        public async Task<RestResult<DashboardDefinitionDto>> CreateDairyDashboardDefinitionAsync(ulong dairyId, DashboardDefinitionCreateDto dairyDashboardDefinition)
        {
            return await _restClient.PostAsync<DashboardDefinitionDto>($"{_baseUri}/{dairyId}/dashboards",
                dairyDashboardDefinition);
        }

        public async Task<RestResult<bool>> UpdateDairyDashboardDefinitionAsync(ulong dairyId, ulong dairyDashboardDefinitionId, DashboardDefinitionUpdateDto dairyDashboardDefinition)
        {
            return (await _restClient.PutAsync<DashboardDefinitionUpdateDto>(
                $"{_baseUri}/{dairyId}/dashboards/{dairyDashboardDefinitionId}", dairyDashboardDefinition))
                .ToBooleanRestResult();
        }

        /// <summary>
        /// Deletes by id. The response is read as a string and reduced to a bool result.
        /// </summary>
        public async Task<RestResult<bool>> DeleteDairyDashboardDefinitionAsync(ulong dairyId, ulong dashboardDefinitionId)
        {
            return (await _restClient.DeleteAsync<string>(
                $"{_baseUri}/{dairyId}/dashboards/{dashboardDefinitionId}"))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<DashboardOverviewDto>> GetDairyOverviewAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<DashboardOverviewDto>($"{_baseUri}/{dairyId}/overview");
        }

        /// <summary>
        /// Posts with a null body, so the template is chosen only by the id in the route. The
        /// result is the new dashboard definition.
        /// </summary>
        public async Task<RestResult<DashboardDefinitionDto>> InstallAsync(ulong dairyId, ulong dashboardTemplateId)
        {
            return await _restClient.PostAsync<DashboardDefinitionDto>(
                $"{_baseUri}/{dairyId}/dashboards/install/{dashboardTemplateId}", null);
        }

        /// <summary>
        /// Not scoped to a dairy, because the route has no dairy id. A null domainType interpolates
        /// as an empty string, giving "domainType=" with no value; any other value writes the
        /// enum's ToString text.
        /// </summary>
        public async Task<RestResult<CollectionDto<DashboardTemplateDto>>> GetDashboardTemplatesAsync(DomainType? domainType = null)
        {
            var uri = $"{_baseUri}/dashboards/templates/all?domainType={domainType}";

            return await _restClient.GetAsync<CollectionDto<DashboardTemplateDto>>(uri);
        }

        /// <summary>
        /// Worked cases: with only sortingDto set, the route is "summary?" followed by the sorting
        /// fragment and no "&amp;". With both null, it ends in a bare "summary?".
        /// </summary>
        public async Task<RestResult<QueryResultDto<DashboardSummaryDto>>> GetDashboardsSummaryAsync(ulong dairyId,
            DashboardDefinitionQueryDto queryDto, SortingDto<DashboardSort> sortingDto)
        {
            // Either part may be null and is then left out. When both are present the two
            // fragments are joined with "&".
            var uri =
                $"{_baseUri}/{dairyId}/dashboards/summary?{queryDto?.AsQueryString() ?? string.Empty}{(queryDto != null && sortingDto != null ? "&" : string.Empty)}{sortingDto?.AsQueryString() ?? string.Empty}";

            return await _restClient.GetAsync<QueryResultDto<DashboardSummaryDto>>(uri);
        }

        public async Task<RestResult<DashboardDefinitionDto>> GetDashboardAsync(ulong dairyId, ulong dashboardDefinitionId)
        {
            return await _restClient.GetAsync<DashboardDefinitionDto>(
                $"{_baseUri}/{dairyId}/dashboards/{dashboardDefinitionId}");
        }

        /// <summary>
        /// Asks for the same definition id as GetDashboardAsync, but from the "/hydrated"
        /// sub-route, typed as HydratedDashboardDefinitionDto.
        /// </summary>
        public async Task<RestResult<HydratedDashboardDefinitionDto>> GetHydratedDashboardAsync(ulong dairyId, ulong dashboardDefinitionId)
        {
            return await _restClient.GetAsync<HydratedDashboardDefinitionDto>(
                $"{_baseUri}/{dairyId}/dashboards/{dashboardDefinitionId}/hydrated");
        }

        /// <summary>
        /// Sends every index change in one PUT of the list to the "indexes" route, then reduces the
        /// response to a bool result.
        /// </summary>
        public async Task<RestResult<bool>> UpdateDairyDashboardDefinitionIndexesAsync(ulong dairyId, IList<DashboardDefinitionIndexUpdateDto> dashboardDefinitionIndexes)
        {
            return (await _restClient.PutAsync<DashboardDefinitionIndexUpdateDto>(
                    $"{_baseUri}/{dairyId}/dashboards/indexes", dashboardDefinitionIndexes))
                .ToBooleanRestResult();
        }
    }
}
