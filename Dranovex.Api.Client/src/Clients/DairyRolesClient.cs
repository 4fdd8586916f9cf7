/*
 * Wraps the dairy role endpoints: create, read, update and delete roles, list the dairy's
 * permissions, and force-remove a user from the dairy. Each method builds one relative route under
 * "dairies/{dairyId}" and sends it through the injected rest client. Create and the reads return
 * the server's DTOs, while delete, update and force-remove are reduced to RestResult<bool>.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class DairyRolesClient : IDairyRolesClient
    {
        private const string BaseUri = "dairies";

        private readonly IRestClient _restClient;

        public DairyRolesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<DairyRoleDto>> CreateDairyRoleAsync(ulong dairyId, DairyRoleCreateDto dairyRoleDto)
        {
            return await _restClient.PostAsync<DairyRoleDto>($"{BaseUri}/{dairyId}/roles", dairyRoleDto);
        }

        /// <summary>
        /// Delete and update read the response as a string only to pass it to ToBooleanRestResult,
        /// so the caller never sees that body.
        /// </summary>
        public async Task<RestResult<bool>> DeleteDairyRoleAsync(ulong dairyId, ulong dairyRoleId)
        {
            return (await _restClient.DeleteAsync<string>($"{BaseUri}/{dairyId}/roles/{dairyRoleId}"))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> UpdateDairyRoleAsync(ulong dairyId, ulong dairyRoleId, DairyRoleUpdateDto dairyRoleDto)
        {
            return (await _restClient.PutAsync<string>($"{BaseUri}/{dairyId}/roles/{dairyRoleId}", dairyRoleDto))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<CollectionDto<DairyPermissionDto>>> GetDairyPermissionsAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<DairyPermissionDto>>($"{BaseUri}/{dairyId}/permissions");
        }

        public async Task<RestResult<DairyRoleDto>> GetDairyRoleAsync(ulong dairyId, ulong dairyRoleId)
        {
            return await _restClient.GetAsync<DairyRoleDto>($"{BaseUri}/{dairyId}/roles/{dairyRoleId}");
        }

        /// <summary>
        /// Returns a plain List rather than a CollectionDto. bool.ToString writes the flag, so the
        /// default gives "roles?includeUserCount=False".
        /// </summary>
        public async Task<RestResult<List<DairyRoleDto>>> GetDairyRolesAsync(ulong dairyId, bool includeUserCount = false)
        {
            return await _restClient.GetAsync<List<DairyRoleDto>>($"{BaseUri}/{dairyId}/roles?includeUserCount={includeUserCount}");
        }

        /// <summary>
        /// Calls the "force" sub-route under the dairy's user, an endpoint separate from role
        /// deletion. The outcome is reported only as a bool result.
        /// </summary>
        public async Task<RestResult<bool>> ForceRemoveUserFromDairyAsync(ulong dairyId, ulong userId)
        {
            return (await _restClient.DeleteAsync<string>($"{BaseUri}/{dairyId}/users/{userId}/force")).ToBooleanRestResult();
        }
    }
}
