/*
 * Declares the asynchronous operations that control who can reach a company: associating, inviting
 * and removing users, changing their roles, and handling invites and access requests. Each takes
 * the company id first, and each returns a Task wrapping a RestResult. Users and invites are
 * addressed by user id; no method here takes an invite id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface ICompanyAccessClient
    {
        Task<RestResult<bool>> AssociateUserAsync(ulong companyId, UserCompanyRolesDto userAndRoles);
        /// <summary>
        /// Has the same signature as InviteUserToCompanyAsync below, so the two can only be told
        /// apart by name.
        /// </summary>
        Task<RestResult<bool>> InviteUserAsync(ulong companyId, UserCompanyRolesDto invite);
        /// <summary>
        /// The roles are passed as a list of company role ids, not as role DTOs.
        /// </summary>
        Task<RestResult<bool>> UpdateUserRolesAsync(ulong companyId, ulong userId, IList<ulong> companyRoleIds);
        /// <summary>
        /// Looks a user up by email within one company and returns a single profile, not a list.
        /// </summary>
        Task<RestResult<UserProfileDto>> SearchUserForInviteFlowAsync(ulong companyId, string email);
        Task<RestResult<bool>> RemoveUserFromCompanyAsync(ulong companyId, ulong userId);
        Task<RestResult<bool>> InviteUserToCompanyAsync(ulong companyId, UserCompanyRolesDto invite);
        Task<RestResult<bool>> EditCompanyInvite(ulong companyId, CompanyInviteUpdateDto companyInviteUpdateDto);
        /// <summary>
        /// Filtering and sorting are passed as separate objects, and sorting is typed to
        /// AccessRequestSort fields.
        /// </summary>
        Task<RestResult<QueryResultDto<CompanyAccessRequestDto>>> GetAccessRequestsForCompanyAsync(ulong companyId, AccessRequestQueryDto filter, SortingDto<AccessRequestSort> sorting);
        /// <summary>
        /// The invite is identified by company and user id together.
        /// </summary>
        Task<RestResult<bool>> CancelInviteToCompanyAsync(ulong companyId, ulong userId);
        Task<RestResult<bool>> ResendCompanyInviteToUser(ulong companyId, ulong userId);
    }
}
