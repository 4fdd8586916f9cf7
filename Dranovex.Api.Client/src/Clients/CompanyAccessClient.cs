/*
 * Manages who belongs to a company: inviting or associating users, changing their role ids,
 * looking a user up by email, removing users, listing access requests, and cancelling or resending
 * invites. Each method issues one request under "companies/{companyId}". All methods except the
 * two lookups return ToBooleanRestResult of the response, so callers see only a RestResult<bool>.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class CompanyAccessClient : ICompanyAccessClient
    {
        private const string BaseUri = "companies";
        private readonly IRestClient _restClient;

        public CompanyAccessClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Posts to the plural "invites" route, whereas InviteUserAsync and
        /// InviteUserToCompanyAsync post the same DTO type to the singular "invite" route.
        /// </summary>
        public async Task<RestResult<bool>> AssociateUserAsync(ulong companyId, UserCompanyRolesDto invite)
        {
            var result =
                await _restClient.PostAsync<UserCompanyRolesDto>($"{BaseUri}/{companyId}/invites", invite);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> InviteUserAsync(ulong companyId, UserCompanyRolesDto invite)
        {
            var result =
                await _restClient.PostAsync<UserCompanyRolesDto>($"{BaseUri}/{companyId}/invite", invite);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> UpdateUserRolesAsync(ulong companyId, ulong userId, IList<ulong> companyRoleIds)
        {
            // The body is the bare list of role ids for the user; an empty list is still sent as
            // the body.
            var result =
                await _restClient.PutAsync<IList<ulong>>($"{BaseUri}/{companyId}/users/{userId}", companyRoleIds);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<UserProfileDto>> SearchUserForInviteFlowAsync(ulong companyId, string email)
        {
            var result =
                await _restClient.GetAsync<UserProfileDto>($"{BaseUri}/{companyId}/invites?email={Uri.EscapeDataString(email ?? string.Empty)}");

            return result;
        }

        public async Task<RestResult<bool>> RemoveUserFromCompanyAsync(ulong companyId, ulong userId)
        {
            var result =
                await _restClient.DeleteAsync<bool>($"{BaseUri}/{companyId}/users/{userId}");

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> InviteUserToCompanyAsync(ulong companyId, UserCompanyRolesDto invite)
        {
            var result =
                await _restClient.PostAsync<UserCompanyRolesDto>($"{BaseUri}/{companyId}/invite", invite);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> EditCompanyInvite(ulong companyId, CompanyInviteUpdateDto invite)
        {
            // No user id is in the path; the DTO body identifies the invite being edited.
            var result = await _restClient.PutAsync<CompanyInviteUpdateDto>($"{BaseUri}/{companyId}/invites", invite);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<QueryResultDto<CompanyAccessRequestDto>>> GetAccessRequestsForCompanyAsync(ulong companyId, AccessRequestQueryDto filter, SortingDto<Dranovex.Models.Sorting.AccessRequestSort> sorting)
        {
            // The filter and sorting query strings are always both written, joined by "&", after
            // the "?".
            var result = await _restClient.GetAsync<QueryResultDto<CompanyAccessRequestDto>>($"{BaseUri}/{companyId}/requests?{filter.AsQueryString()}&{sorting.AsQueryString()}");

            return result;
        }

        public async Task<RestResult<bool>> CancelInviteToCompanyAsync(ulong companyId, ulong userId)
        {
            // The action is the last path segment and no body is sent, so companyId and userId
            // alone pick the invite.
            var result = await _restClient.PostAsync<string>($"{BaseUri}/{companyId}/invites/{userId}/cancel", null);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> ResendCompanyInviteToUser(ulong companyId, ulong userId)
        {
            // Same request shape as the cancel call, with "resend" as the last segment.
            var result = await _restClient.PostAsync<string>($"{BaseUri}/{companyId}/invites/{userId}/resend", null);

            return result.ToBooleanRestResult();
        }
    }
}
