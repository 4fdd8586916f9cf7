/*
 * Declares the asynchronous operations on a company: creating and reading it, managing its roles,
 * listing the caller's companies, and reading its dairies, users and metrics. Every method returns
 * a Task wrapping a RestResult, so callers await the call and then inspect the wrapper before
 * using the payload. Most operations take the company id as their first argument.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface ICompaniesClient
    {
        /// <summary>
        /// Returns only a bool, so the caller gets no id for the new company from this call.
        /// </summary>
        Task<RestResult<bool>> CreateCompanyAsync(CompanyCreateDto companyCreateDto);
        Task<RestResult<CompanyDto>> GetAsync(ulong companyId);
        /// <summary>
        /// There is no separate id parameter, so whatever identifies the company has to be inside
        /// the DTO.
        /// </summary>
        Task<RestResult<bool>> UpdateAsync(CompanyDto company);
        /// <summary>
        /// The result has the create DTO's type, not CompanyRoleDto, which the role read and update
        /// methods use.
        /// </summary>
        Task<RestResult<CompanyRoleCreateDto>> CreateCompanyRoleAsync(ulong companyId, CompanyRoleCreateDto companyRole);
        Task<RestResult<List<CompanyRoleDto>>> GetCompanyRolesAsync(ulong companyId);
        Task<RestResult<bool>> DeleteCompanyRoleAsync(ulong companyId, ulong companyRoleId);
        Task<RestResult<bool>> UpdateCompanyRoleAsync(ulong companyId, CompanyRoleDto companyRole);
        Task<RestResult<CompanyRoleDto>> GetCompanyRoleAsync(ulong companyId, ulong companyRoleId);
        /// <summary>
        /// This is the only query here with no company id, so the set is scoped by the caller and
        /// the QueryDto alone.
        /// </summary>
        Task<RestResult<QueryResultDto<CompanySummaryDto>>> GetMyCompaniesAsync(QueryDto queryDto);
        Task<RestResult<List<DairySummaryDto>>> GetDairiesByCompanyIdAsync(ulong companyId);
        Task<RestResult<QueryResultDto<UserProfileWithCompanyRolesDto>>> GetUsersByCompanyIdAsync(ulong companyId, QueryDto queryDto);
        /// <summary>
        /// Counts are keyed by CompanyMetricType and held as int values.
        /// </summary>
        Task<RestResult<IDictionary<CompanyMetricType, int>>> GetCompanyMetricsAsync(ulong companyId);
    }
}
