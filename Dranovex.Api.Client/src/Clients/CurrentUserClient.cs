/*
 * Wraps the signed-in user's REST endpoints, all under the "my" path prefix, as typed RestResult
 * calls on an injected IRestClient. Read calls return the deserialized DTO result unchanged, while
 * several write calls pass the response through ToBooleanRestResult so callers get only a bool
 * result. Accepting a dairy or company invite also notifies the injected listener, and only after
 * that call succeeds.
 */
using System;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients
{
    public class CurrentUserClient : ICurrentUserClient
    {
        /// <summary>
        /// Some paths are built from this prefix and others spell "my/" directly; both give the
        /// same URL, but changing this value reaches only the interpolated ones.
        /// </summary>
        private const string BaseUri = "my";

        private readonly IRestClient _restClient;
        /// <summary>
        /// May be null; every use is a null-conditional call, so a client built without a listener
        /// still works but nothing is told to refresh the token.
        /// </summary>
        private readonly IApiClientListener _apiClientListener;

        public CurrentUserClient(IRestClient restClient, IApiClientListener apiClientListener)
        {
            _restClient = restClient;
            _apiClientListener = apiClientListener;
        }

        public async Task<RestResult<UserProfileWithAddressDto>> GetMyProfileAsync()
            => await _restClient.GetAsync<UserProfileWithAddressDto>($"my/profile");

        public async Task<RestResult<UserAccountDto>> GetMyAccountAsync()
            => await _restClient.GetAsync<UserAccountDto>($"my/account");

        /// <summary>
        /// queryDto is put on the URL as a query string; when it is null, paging and filtering
        /// are whatever the server defaults to.
        /// </summary>
        public async Task<RestResult<PaginatedResult<UserLoginSessionDto>>> GetUserLoginHistoryAsync(QueryDto queryDto)
            => await _restClient.GetAsync<PaginatedResult<UserLoginSessionDto>>($"my/loginHistory?{queryDto?.AsQueryString()}");

        /// <summary>
        /// For dairyId 42 this posts to "my/invites/dairies/42/accept" and returns the server's
        /// role collection; only a success result raises RaiseRefreshTokenRequired, and a failed
        /// result is returned with no signal.
        /// </summary>
        public async Task<RestResult<CollectionDto<UserDairyRoleDto>>> AcceptInviteToDairyAsync(ulong dairyId)
        {
            var result = await _restClient.PostAsync<CollectionDto<UserDairyRoleDto>>($"{BaseUri}/invites/dairies/{dairyId}/accept");

            if (result.IsSuccessResult)
            {
                _apiClientListener?.RaiseRefreshTokenRequired();
            }

            return result;
        }            

        public async Task<RestResult<bool>> DeclineInviteToDairyAsync(ulong dairyId)
            => (await _restClient.PostAsync<bool>($"{BaseUri}/invites/dairies/{dairyId}/decline")).ToBooleanRestResult();

        public async Task<RestResult<bool>> CancelAccessRequestToDairyAsync(ulong dairyId)
            => (await _restClient.PostAsync<bool>($"{BaseUri}/requests/dairies/{dairyId}/cancel")).ToBooleanRestResult();

        /// <summary>
        /// The filter is used without a null check, unlike queryDto in the login-history call.
        /// </summary>
        public async Task<RestResult<QueryResultDto<DairyAccessRequestDto>>> GetUserDairyAccessRequestsAsync(AccessRequestQueryDto filter)
            => await _restClient.GetAsync<QueryResultDto<DairyAccessRequestDto>>($"my/requests/dairies?{filter.AsQueryString()}");

        /// <summary>
        /// Sends the image as a file post rather than a JSON body and returns the server's upload
        /// record.
        /// </summary>
        public async Task<RestResult<UploadDto>> UpdateAvatarAsync(UploadFile image)
            => await _restClient.PostFileAsync<UploadDto>("my/avatar", image);

        public async Task<RestResult<bool>> RemoveMyDairyAccessAsync(ulong dairyId)
            => (await _restClient.DeleteAsync<bool>($"{BaseUri}/dairies/{dairyId}")).ToBooleanRestResult();

        /// <summary>
        /// The response body is read as a string and then reduced to a bool result, so no updated
        /// profile content reaches the caller.
        /// </summary>
        public async Task<RestResult<bool>> UpdateMyProfileAsync(UserProfileUpdateDto userProfile)
           => (await _restClient.PutAsync<string>($"my/profile", userProfile)).ToBooleanRestResult();

        public async Task<RestResult<bool>> UpdateMyAccountAsync(UserAccountUpdateDto userAccount)
           => (await _restClient.PutAsync<string>($"my/account", userAccount)).ToBooleanRestResult();

        /// <summary>
        /// Works like the dairy accept: for companyId 5 it posts to
        /// "my/invites/companies/5/accept", and only success signals the listener.
        /// </summary>
        public async Task<RestResult<CollectionDto<UserCompanyRoleDto>>> AcceptInviteToCompanyAsync(ulong companyId)
        {
            var result = await _restClient.PostAsync<CollectionDto<UserCompanyRoleDto>>($"{BaseUri}/invites/companies/{companyId}/accept");

            if (result.IsSuccessResult)
            {
                _apiClientListener?.RaiseRefreshTokenRequired();
            }

            return result;
        }

        public async Task<RestResult<bool>> DeclineInviteToCompanyAsync(ulong companyId)
           => (await _restClient.PostAsync<bool>($"{BaseUri}/invites/companies/{companyId}/decline")).ToBooleanRestResult();

        public async Task<RestResult<bool>> RemoveMyCompanyAccessAsync(ulong companyId)
            => (await _restClient.DeleteAsync<bool>($"{BaseUri}/companies/{companyId}")).ToBooleanRestResult();
    }
}
