/*
 * Refit contract to read users and their roles: dairy roles by user, a queried user list, and
 * company roles.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IUsersClient
    {
        [Get("/users/{userId}/dairyRoles")]
        Task<RestResult<CollectionDto<DairyRoleDto>>> GetDairyRolesByUserAsync(ulong userId);
        
        [Get("/users")]
        Task<RestResult<QueryResultDto<UserProfileDto>>> GetUsersAsync([Query] QueryDto queryDto);

        /// <summary>
        /// userId is not in this route, so it is sent as a query string value.
        /// </summary>
        [Get("/users/get_current_user_roles")]
        Task<RestResult<CollectionDto<CompanyRoleDto>>> GetUserCompanyRolesAsync(ulong userId);
    }
}
