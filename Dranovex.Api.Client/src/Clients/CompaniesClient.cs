/*
 * Maps company operations onto REST routes: creating, reading and updating a company, managing its
 * roles, listing the caller's companies, listing a company's dairies and users, and reading
 * company metrics. Each method builds a path and makes one call through the injected IRestClient.
 * Create, update and delete calls pass their result through ToBooleanRestResult, so callers get a
 * RestResult<bool> instead of the response body.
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
    public class CompaniesClient : ICompaniesClient
    {
        /// <summary>
        /// Root segment for company routes. GetMyCompaniesAsync uses "my/companies", and two
        /// listing methods spell "companies" out rather than use this constant.
        /// </summary>
        private const string BaseUri = "companies";
        private readonly IRestClient _restClient;

        public CompaniesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<bool>> CreateCompanyAsync(CompanyCreateDto companyCreateDto)
        {
            var result = await _restClient.PostAsync<bool>(BaseUri, companyCreateDto);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<CompanyDto>> GetAsync(ulong companyId)
        {
            var result = await _restClient.GetAsync<CompanyDto>($"{BaseUri}/{companyId}");

            return result;
        }

        public async Task<RestResult<bool>> UpdateAsync(CompanyDto company)
        {
            // The route id comes from company.Id, so the DTO must carry the id of the company
            // being updated. A null company throws NullReferenceException before any request is
            // sent.
            var result = await _restClient.PutAsync<bool>($"{BaseUri}/{company.Id}", company);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<CompanyRoleCreateDto>> CreateCompanyRoleAsync(ulong companyId,
            CompanyRoleCreateDto companyRole)
        {
            // Unlike the other writes, this keeps the response typed as CompanyRoleCreateDto
            // rather than reducing it to a bool.
            var result =
                await _restClient.PostAsync<CompanyRoleCreateDto>($"{BaseUri}/{companyId}/roles", companyRole);

            return result;
        }

        public async Task<RestResult<List<CompanyRoleDto>>> GetCompanyRolesAsync(ulong companyId)
        {
            var result = await _restClient.GetAsync<List<CompanyRoleDto>>($"{BaseUri}/{companyId}/roles");

            return result;
        }

        public async Task<RestResult<bool>> DeleteCompanyRoleAsync(ulong companyId, ulong companyRoleId)
        {
            var result = await _restClient.DeleteAsync<bool>($"{BaseUri}/{companyId}/roles/{companyRoleId}");

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> UpdateCompanyRoleAsync(ulong companyId, CompanyRoleDto companyRole)
        {
            // companyRole.Id supplies the last path segment, as company.Id does in UpdateAsync.
            var result =
                await _restClient.PutAsync<bool>($"{BaseUri}/{companyId}/roles/{companyRole.Id}", companyRole);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<CompanyRoleDto>> GetCompanyRoleAsync(ulong companyId, ulong companyRoleId)
        {
            var result =
                await _restClient.GetAsync<CompanyRoleDto>($"{BaseUri}/{companyId}/roles/{companyRoleId}");

            return result;
        }

        public async Task<RestResult<QueryResultDto<CompanySummaryDto>>> GetMyCompaniesAsync(QueryDto queryDto)
        {
            // The query options follow the "?", so the request path is "my/companies?" plus
            // whatever AsQueryString returns for queryDto.
            var result =
                await _restClient
                    .GetAsync<QueryResultDto<CompanySummaryDto>>($"my/companies?{queryDto.AsQueryString()}");

            return result;
        }

        public async Task<RestResult<List<DairySummaryDto>>> GetDairiesByCompanyIdAsync(ulong companyId )
        {
            var result =
                await _restClient
                    .GetAsync<List<DairySummaryDto>>($"companies/{companyId}/dairies");

            return result;
        }

        public async Task<RestResult<QueryResultDto<UserProfileWithCompanyRolesDto>>> GetUsersByCompanyIdAsync(ulong companyId, QueryDto queryDto)
        {
            // One company's users come back paged in a QueryResultDto and are filtered by the same
            // QueryDto query-string form.
            var result =
                await _restClient
                    .GetAsync<QueryResultDto<UserProfileWithCompanyRolesDto>>(
                        $"companies/{companyId}/users?{queryDto.AsQueryString()}");

            return result;
        }

        public async Task<RestResult<IDictionary<CompanyMetricType, int>>> GetCompanyMetricsAsync(ulong companyId)
        {
            // The rest client deserializes the body into a dictionary keyed by CompanyMetricType,
            // with one int value per metric.
            var result = await _restClient.GetAsync<IDictionary<CompanyMetricType, int>>($"companies/{companyId}/metrics");

            return result;
        }
    }
}
