/*
 * Turns each dairy operation into one HTTP call on the injected IRestClient, building the route
 * and query string from the arguments and handing back the RestResult it gets. Calls whose
 * response body is not needed go through ToBooleanRestResult, so callers see only success or
 * failure. The only state is the rest client, set once in the constructor, and no call depends on
 * another having run first. The one member that makes no request, AllDairyProductTypesButDCLite,
 * combines enum values locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;
using Dranovex.Models.Ops;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients
{
    /// <summary>
    /// Wraps the dairy endpoints. Most routes are under "dairies/{id}", but create, delete and
    /// undelete with a company go under "companies/{companyId}/dairies".
    /// </summary>
    public class DairiesClient : IDairiesClient
    {
        /// <summary>
        /// Prefixes the routes that start with "dairies"; the "my/" and "companies/" routes are
        /// written out in full instead.
        /// </summary>
        private const string BaseUri = "dairies";

        /// <summary>
        /// The only field, shared by every request this class makes.
        /// </summary>
        private readonly IRestClient _restClient;

        /// <summary>
        /// restClient is stored without a null check, so a null only fails once a method first uses
        /// it.
        /// </summary>
        public DairiesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// queryDto is dereferenced without "?.", so a null throws before any request is sent. The
        /// flag is always appended, and a bool prints as "True" or "False", so the default call
        /// ends in "&amp;includeFeatureDairies=False".
        /// </summary>
        public async Task<RestResult<QueryResultDto<MyDairySummaryDto>>> GetMyDairiesAsync(
            DairyQueryDto queryDto,
            bool includeFeatureDairies = false
        )
            => await _restClient.GetAsync<QueryResultDto<MyDairySummaryDto>>(
                $"my/dairies?{queryDto.AsQueryString()}&includeFeatureDairies={includeFeatureDairies}");

        /// <summary>
        /// Unlike GetMyDairiesAsync, a null queryDto is tolerated here and leaves the URL as
        /// "dairies/find?" with nothing after it.
        /// </summary>
        public async Task<RestResult<QueryResultDto<DairySummaryDto>>> FindDairiesAsync(DairyQueryDto queryDto)
            => await _restClient.GetAsync<QueryResultDto<DairySummaryDto>>($"dairies/find?{queryDto?.AsQueryString()}");

        /// <summary>
        /// This overload posts the full DTO under the owning company's route.
        /// </summary>
        public async Task<RestResult<DairyDto>> InitializeDairyAsync(ulong companyId, DairyInitializeDto dairyInitializeDto)
            => await _restClient.PostAsync<DairyDto>($"companies/{companyId}/dairies/initialize", dairyInitializeDto);

        /// <summary>
        /// The lite overload posts to the bare "dairies" route with no company id in the path.
        /// </summary>
        public async Task<RestResult<DairyDto>> InitializeDairyAsync(DairyInitializeLiteDto dairyInitializeLiteDto)
            => await _restClient.PostAsync<DairyDto>($"{BaseUri}", dairyInitializeLiteDto);

        /// <summary>
        /// The route id comes from the DTO itself, so dairy must not be null, and its Id picks the
        /// dairy that is updated.
        /// </summary>
        public async Task<RestResult<bool>> UpdateAsync(DairyUpdateDto dairy)
            => (await _restClient.PutAsync<DairyUpdateDto>($"{BaseUri}/{dairy.Id}", dairy)).ToBooleanRestResult();

        /// <summary>
        /// Sends a PUT with a null body; only the status decides the bool result.
        /// </summary>
        public async Task<RestResult<bool>> DisableAsync(ulong dairyId)
            => (await _restClient.PutAsync<string>($"{BaseUri}/{dairyId}/disable", null)).ToBooleanRestResult();

        /// <summary>
        /// Delete and undelete are addressed through the company as well as the dairy, so both ids
        /// are required.
        /// </summary>
        public async Task<RestResult<bool>> DeleteAsync(ulong companyId, ulong dairyId)
            => (await _restClient.DeleteAsync<string>($"companies/{companyId}/dairies/{dairyId}")).ToBooleanRestResult();

        public async Task<RestResult<bool>> UndeleteDairyAsync(ulong companyId, ulong dairyId)
            => (await _restClient.PostAsync<string>($"companies/{companyId}/dairies/{dairyId}/undelete")).ToBooleanRestResult();

        /// <summary>
        /// includeDeleted is always on the URL, including when it is false.
        /// </summary>
        public async Task<RestResult<DairyDto>> GetAsync(ulong dairyId, bool includeDeleted = false)
            => await _restClient.GetAsync<DairyDto>($"{BaseUri}/{dairyId}?includeDeleted={includeDeleted}");

        public async Task<RestResult<DairyAccessRequestDto>> InviteUserToDairyAsync(ulong dairyId, DairyInviteDto dairyInviteDto)
           => await _restClient.PostAsync<DairyAccessRequestDto>($"{BaseUri}/{dairyId}/invite", dairyInviteDto);

        /// <summary>
        /// The response is read as DairyInviteDto but then dropped; only whether the call succeeded
        /// reaches the caller.
        /// </summary>
        public async Task<RestResult<bool>> EditDairyInvite(ulong dairyId, DairyInviteUpdateDto dairyInviteUpdateDto)
            => (await _restClient.PostAsync<DairyInviteDto>($"{BaseUri}/{dairyId}/invite/edit",
                dairyInviteUpdateDto)).ToBooleanRestResult();

        public async Task<RestResult<bool>> RequestAccessToDairyAsync(ulong dairyId)
           => (await _restClient.PostAsync<string>($"{BaseUri}/{dairyId}/request")).ToBooleanRestResult();

        /// <summary>
        /// Returns the resulting role collection. No token refresh is raised, since this class has
        /// no listener.
        /// </summary>
        public async Task<RestResult<CollectionDto<UserDairyRoleDto>>> ApproveAccessRequestToDairyAsync(
            ulong dairyId,
            ulong userId,
            DairyAccessRequestCreateDto dairyAccessRequestCreateDto
        )
            => await _restClient.PostAsync<CollectionDto<UserDairyRoleDto>>($"{BaseUri}/{dairyId}/request/{userId}/approve",
                dairyAccessRequestCreateDto);

        public async Task<RestResult<bool>> DeclineAccessRequestToDairyAsync(ulong dairyId, ulong userId)
          => (await _restClient.PostAsync<string>($"{BaseUri}/{dairyId}/request/{userId}/decline")).ToBooleanRestResult();

        /// <summary>
        /// filter and sorting are both dereferenced directly, so passing null for either throws
        /// before the request.
        /// </summary>
        public async Task<RestResult<QueryResultDto<DairyAccessRequestDto>>> GetDairyAccessRequestsAsync(
            ulong dairyId,
            AccessRequestQueryDto filter,
            SortingDto<AccessRequestSort> sorting
        )
            => await _restClient.GetAsync<QueryResultDto<DairyAccessRequestDto>>(
                $"{BaseUri}/{dairyId}/requests?{filter.AsQueryString()}&{sorting.AsQueryString()}");

        public async Task<RestResult<bool>> CancelInviteToDairyAsync(ulong dairyId, ulong userId)
            => (await _restClient.PostAsync<string>($"{BaseUri}/{dairyId}/invite/{userId}/cancel")).ToBooleanRestResult();

        public async Task<RestResult<bool>> ResendDairyInviteToUser(ulong dairyId, ulong userId)
            => (await _restClient.PostAsync<string>($"{BaseUri}/{dairyId}/invite/{userId}/resend")).ToBooleanRestResult();

        public async Task<RestResult<DairyProfileDto>> GetDairyProfileAsync(ulong dairyId)
            => await _restClient.GetAsync<DairyProfileDto>($"{BaseUri}/{dairyId}/profile");

        /// <summary>
        /// The role id list goes as the POST body to the user's route under the dairy; only success
        /// or failure is returned.
        /// </summary>
        public async Task<RestResult<bool>> SetUserDairyRolesAsync(ulong dairyId, ulong userId, IList<ulong> dairyRoleIds)
            => (await _restClient.PostAsync<string>($"{BaseUri}/{dairyId}/users/{userId}", dairyRoleIds)).ToBooleanRestResult();

        public async Task<RestResult<bool>> RemoveUserFromDairyAsync(ulong dairyId, ulong userId)
            => (await _restClient.DeleteAsync<bool>($"{BaseUri}/{dairyId}/users/{userId}")).ToBooleanRestResult();

        public async Task<RestResult<UserProfileWithDairyRolesDto>> UserSearchForInviteFlowAsync(ulong dairyId, string email) =>
            await _restClient.GetAsync<UserProfileWithDairyRolesDto>(
                $"{BaseUri}/{dairyId}/invites?email={Uri.EscapeDataString(email ?? string.Empty)}");

        public async Task<RestResult<UploadDto>> UpdateProfileImageAsync(ulong dairyId, UploadFile image)
            => await _restClient.PostFileAsync<UploadDto>($"{BaseUri}/{dairyId}/image", image);

        public async Task<RestResult<QueryResultDto<UserProfileWithDairyRolesDto>>> GetDairyUsersWithRolesAsync(
            ulong dairyId,
            int page,
            int pageSize,
            DairyUserSort sortBy,
            SortingOrder sortOrder,
            bool excludeSelf = false,
            ulong? dairyRoleIdFilter = null)
        {
            // Paging and sorting are built here from plain arguments, so callers don't need DTO
            // instances.
            var queryDto = new QueryDto { Page = page, PageSize = pageSize };

            // Uses the same DairyUserSort type as the sortBy parameter, written with its full
            // namespace.
            SortingDto<Dranovex.Models.Sorting.DairyUserSort> sorting = new()
            {
                Field = sortBy,
                Order = sortOrder
            };

            // dairyRoleIdFilter is always sent. When it is null, it becomes "dairyRoleIdFilter="
            // with an empty value, so the server must treat an empty value as no filter.
            // includeRoles is always true because the result type carries roles.
            return await _restClient.GetAsync<QueryResultDto<UserProfileWithDairyRolesDto>>(
                $"{BaseUri}/{dairyId}/users?{queryDto.AsQueryString()}&{sorting.AsQueryString()}&excludeSelf={excludeSelf}&includeRoles=true&dairyRoleIdFilter={dairyRoleIdFilter}");
        }

        /// <summary>
        /// Removing the image is a DELETE on the same route that UpdateProfileImageAsync posts the
        /// file to.
        /// </summary>
        public async Task<RestResult<bool>> DeleteProfileImageAsync(ulong dairyId)
            => (await _restClient.DeleteAsync<bool>($"{BaseUri}/{dairyId}/image")).ToBooleanRestResult();

        /// <summary>
        /// Returns every summary in one collection, with no paging arguments.
        /// </summary>
        public async Task<RestResult<CollectionDto<DrugUsageSummaryDto>>> GetDrugUsageSummariesAsync(ulong dairyId)
            => await _restClient.GetAsync<CollectionDto<DrugUsageSummaryDto>>($"{BaseUri}/{dairyId}/protocols/treatments/summaries");

        /// <summary>
        /// Hits a fixed sub-route under the dairy's users; the only input is the dairy id.
        /// </summary>
        public async Task<RestResult<DairyUsersDto>> GetDairyUsersForAlertReadAsync(ulong dairyId)
            => await _restClient.GetAsync<DairyUsersDto>($"{BaseUri}/{dairyId}/users/permissions/alertRead");

        /// <summary>
        /// The body is sent to "invites" and the response, read as UserCompanyRolesDto, is reduced
        /// to success or failure.
        /// </summary>
        public async Task<RestResult<bool>> AssociateUserAsync(ulong dairyId, UserDairyRolesDto invite)
            => (await _restClient.PostAsync<UserCompanyRolesDto>($"{BaseUri}/{dairyId}/invites", invite)).ToBooleanRestResult();

        public async Task<RestResult<CollectionDto<DairyCowIdentityDto>>> GetDairyCowIdentitiesByIdsAsync(
            ulong dairyId,
            DairyCowIdsQueryDto dairyCowIdsQueryDto,
            bool includeDeleted = false)
        {
            // The query string is added only when includeDeleted is true, so the default call hits
            // the bare route.
            string includeDeletedQuery = includeDeleted ? $"?includeDeleted={includeDeleted}" : string.Empty;
            // The cow ids travel in the POST body rather than the URL, so this lookup uses POST
            // although it only reads.
            return await _restClient.PostAsync<CollectionDto<DairyCowIdentityDto>>(
                $"{BaseUri}/{dairyId}/animals/identity/find{includeDeletedQuery}",
                dairyCowIdsQueryDto
            );
        }

        /// <summary>
        /// Builds one flag value by OR-ing every DairyProductType except None, DataCollectionLite
        /// and SoloData. Aggregate with no seed throws if the filter leaves no values. This only
        /// works if the enum is a set of bit flags, and a new enum member is picked up
        /// automatically.
        /// </summary>
        public DairyProductType AllDairyProductTypesButDCLite =>
            Enum.GetValues(typeof(DairyProductType)).Cast<DairyProductType>()
                .Where(dpt => dpt != DairyProductType.None)
                .Where(dpt => dpt != DairyProductType.DCLite && dpt != DairyProductType.SoloData)
                .Aggregate((c, d) => c | d);
    }
}
