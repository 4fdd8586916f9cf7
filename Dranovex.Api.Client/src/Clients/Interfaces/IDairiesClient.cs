/*
 * Declares the asynchronous operations on dairies: listing and searching them, creating them,
 * updating, disabling, deleting and restoring them, managing users, roles, invites and access
 * requests, profile images, and reading drug usage and cow identity data. Most calls take the
 * dairy id first; creation under a company, deletion and undelete take the company id as well.
 * Invites and access requests are addressed by dairy and user id together. Every method except the
 * one property returns a Task wrapping a RestResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairiesClient
    {
        /// <summary>
        /// This is the only non-method member and is read synchronously, not requested.
        /// </summary>
        DairyProductType AllDairyProductTypesButDCLite { get; }

        /// <summary>
        /// includeFeatureDairies defaults to false, so callers must pass true to ask for those
        /// dairies.
        /// </summary>
        Task<RestResult<QueryResultDto<MyDairySummaryDto>>> GetMyDairiesAsync(DairyQueryDto queryDto, bool includeFeatureDairies = false);

        Task<RestResult<QueryResultDto<DairySummaryDto>>> FindDairiesAsync(DairyQueryDto queryDto);

        /// <summary>
        /// There are two creation overloads. This one needs a company id and the full DTO, while
        /// the next takes only the lite DTO and no company id.
        /// </summary>
        Task<RestResult<DairyDto>> InitializeDairyAsync(ulong companyId, DairyInitializeDto dairyInitializeDto);
        Task<RestResult<DairyDto>> InitializeDairyAsync(DairyInitializeLiteDto dairyInitializeLiteDto);

        Task<RestResult<bool>> UpdateAsync(DairyUpdateDto dairy);

        Task<RestResult<bool>> DisableAsync(ulong dairyId);

        Task<RestResult<bool>> AssociateUserAsync(ulong dairyId, UserDairyRolesDto invite);

        /// <summary>
        /// Delete and undelete both need the company id along with the dairy id, unlike most other
        /// calls here.
        /// </summary>
        Task<RestResult<bool>> DeleteAsync(ulong companyId, ulong dairyId);

        Task<RestResult<bool>> UndeleteDairyAsync(ulong companyId, ulong dairyId);

        /// <summary>
        /// includeDeleted defaults to false. The same flag appears on
        /// GetDairyCowIdentitiesByIdsAsync.
        /// </summary>
        Task<RestResult<DairyDto>> GetAsync(ulong dairyId, bool includeDeleted = false);

        /// <summary>
        /// The result is a DairyAccessRequestDto, the same type GetDairyAccessRequestsAsync lists.
        /// </summary>
        Task<RestResult<DairyAccessRequestDto>> InviteUserToDairyAsync(ulong dairyId, DairyInviteDto dairyInviteDto);

        Task<RestResult<bool>> EditDairyInvite(ulong dairyId, DairyInviteUpdateDto dairyInviteUpdateDto);

        Task<RestResult<bool>> RequestAccessToDairyAsync(ulong dairyId);

        /// <summary>
        /// Approval takes a create DTO and returns the resulting user-dairy roles, not a bool.
        /// </summary>
        Task<RestResult<CollectionDto<UserDairyRoleDto>>> ApproveAccessRequestToDairyAsync(ulong dairyId, ulong userId, DairyAccessRequestCreateDto dairyAccessRequestCreateDto);

        Task<RestResult<bool>> DeclineAccessRequestToDairyAsync(ulong dairyId, ulong userId);

        Task<RestResult<QueryResultDto<DairyAccessRequestDto>>> GetDairyAccessRequestsAsync(ulong dairyId, AccessRequestQueryDto filter, SortingDto<AccessRequestSort> sorting);

        Task<RestResult<bool>> CancelInviteToDairyAsync(ulong dairyId, ulong userId);

        Task<RestResult<bool>> ResendDairyInviteToUser(ulong dairyId, ulong userId);

        Task<RestResult<DairyProfileDto>> GetDairyProfileAsync(ulong dairyId);

        /// <summary>
        /// The roles are given as dairy role ids for one user.
        /// </summary>
        Task<RestResult<bool>> SetUserDairyRolesAsync(ulong dairyId, ulong userId, IList<ulong> dairyRoleIds);

        Task<RestResult<bool>> RemoveUserFromDairyAsync(ulong dairyId, ulong userId);

        /// <summary>
        /// Looks a user up by email and returns them with their roles on this dairy.
        /// </summary>
        Task<RestResult<UserProfileWithDairyRolesDto>> UserSearchForInviteFlowAsync(
            ulong dairyId, string email);

        Task<RestResult<UploadDto>> UpdateProfileImageAsync(ulong dairyId, UploadFile image);

        /// <summary>
        /// Paging and sorting are passed as loose arguments, not as a QueryDto. excludeSelf
        /// defaults to false and dairyRoleIdFilter defaults to null.
        /// </summary>
        Task<RestResult<QueryResultDto<UserProfileWithDairyRolesDto>>> GetDairyUsersWithRolesAsync(ulong dairyId, int page, int pageSize, DairyUserSort sortBy, SortingOrder sortOrder, bool excludeSelf = false, ulong? dairyRoleIdFilter = null);

        Task<RestResult<bool>> DeleteProfileImageAsync(ulong dairyId);

        Task<RestResult<CollectionDto<DrugUsageSummaryDto>>> GetDrugUsageSummariesAsync(ulong dairyId);

        Task<RestResult<DairyUsersDto>> GetDairyUsersForAlertReadAsync(ulong dairyId);

        /// <summary>
        /// The requested cows are described by a query DTO. includeDeleted defaults to false, as on
        /// GetAsync.
        /// </summary>
        Task<RestResult<CollectionDto<DairyCowIdentityDto>>> GetDairyCowIdentitiesByIdsAsync(ulong dairyId, DairyCowIdsQueryDto dairyCowIdsQueryDto, bool includeDeleted = false);
    }
}
