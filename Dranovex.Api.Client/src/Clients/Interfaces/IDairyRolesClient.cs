/*
 * Refit contract for a dairy's roles: list roles and the permissions they can hold, read, create,
 * update and delete one role, and force-remove a user from the dairy. Every route is scoped by
 * dairyId, which Refit fills from the parameter of the same name. Each call yields a RestResult
 * wrapping the deserialized response.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairyRolesClient
    {
        /// <summary>
        /// includeUserCount is not a route placeholder, so Refit sends it in the query string, for
        /// example ?includeUserCount=true; it defaults to false.
        /// </summary>
        [Get("/dairies/{dairyId}/dairyroles")]
        Task<RestResult<List<DairyRoleDto>>> GetDairyRolesAsync(ulong dairyId, [Query(CollectionFormat.Multi)] bool includeUserCount = false);

        [Get("/dairies/{dairyId}/dairypermissions")]
        Task<RestResult<CollectionDto<DairyPermissionDto>>> GetDairyPermissionsAsync(ulong dairyId);

        [Get("/dairies/{dairyId}/dairyroles/{dairyRoleId}")]
        Task<RestResult<DairyRoleDto>> GetDairyRoleAsync(ulong dairyId, ulong dairyRoleId);

        [Post("/dairies/{dairyId}/dairyroles")]
        Task<RestResult<DairyRoleDto>> CreateDairyRoleAsync(ulong dairyId, [Body] DairyRoleCreateDto dairyRoleDto);

        [Put("/dairies/{dairyId}/dairyroles/{dairyRoleId}")]
        Task<RestResult<bool>> UpdateDairyRoleAsync(ulong dairyId, ulong dairyRoleId, [Body] DairyRoleUpdateDto dairyRoleDto);

        [Delete("/dairies/{dairyId}/dairyroles/{dairyRoleId}")]
        Task<RestResult<bool>> DeleteDairyRoleAsync(ulong dairyId, ulong dairyRoleId);

        /// <summary>
        /// Unlike the role calls, this targets a user under the dairy with PUT and no body, so only
        /// the two ids in the path say what is removed.
        /// </summary>
        [Put("/dairies/{dairyId}/users/{userId}/forceremove")]
        Task<RestResult<bool>> ForceRemoveUserFromDairyAsync(ulong dairyId, ulong userId);
    }
}
