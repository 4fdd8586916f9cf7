/*
 * Reads user data from the REST API: the dairy roles and company roles held by one user, and a
 * filtered search over user profiles. Role lookups are addressed by user id under the "users" base
 * route. The search serializes its query DTO onto "users/find". Each call is a GET through the
 * injected IRestClient.
 */
#region Using Directives

using System.Threading.Tasks;

using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

#endregion

namespace Dranovex.Api.Client.Clients
{
    public class UsersClient : IUsersClient
    {
        private const string BaseUri = "users";
        private readonly IRestClient _restClient;

        /// <summary>
        /// The injected client is the only state here.
        /// </summary>
        public UsersClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<CollectionDto<DairyRoleDto>>> GetDairyRolesByUserAsync(ulong userId)
        {
            // For userId 5 the request is "users/5/dairyRoles".
            return await _restClient.GetAsync<CollectionDto<DairyRoleDto>>($"{BaseUri}/{userId}/dairyRoles");
        }

        public async Task<RestResult<QueryResultDto<UserProfileDto>>> GetUsersAsync(QueryDto queryDto)
        {
            // The literal "find" segment sits where a user id would go, and the query DTO
            // serialized by AsQueryString gives the filter and paging; the result is a
            // QueryResultDto.
            return await _restClient.GetAsync<QueryResultDto<UserProfileDto>>($"users/find?{queryDto.AsQueryString()}");
        }

        public async Task<RestResult<CollectionDto<CompanyRoleDto>>> GetUserCompanyRolesAsync(ulong userId)
        {
            // Same shape as the dairy-role route, ending in "companyRoles".
            return await _restClient.GetAsync<CollectionDto<CompanyRoleDto>>($"{BaseUri}/{userId}/companyRoles");
        }
    }
}
