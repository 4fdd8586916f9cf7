/*
 * Declares the asynchronous operations on the signed-in caller's own data: profile, account,
 * avatar, login history, and their invites, requests and access for dairies and companies. No
 * method takes a user id, so the target user comes from the client's context and not from the
 * arguments. Every call returns a Task wrapping a RestResult.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;
namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface ICurrentUserClient
    {
        Task<RestResult<UserProfileWithAddressDto>> GetMyProfileAsync();
        Task<RestResult<bool>> UpdateMyProfileAsync(UserProfileUpdateDto userProfile);

        Task<RestResult<UserAccountDto>> GetMyAccountAsync();
        Task<RestResult<bool>> UpdateMyAccountAsync(UserAccountUpdateDto userAccount);

        /// <summary>
        /// Returns a PaginatedResult, not the QueryResultDto the other list calls here use.
        /// </summary>
        Task<RestResult<PaginatedResult<UserLoginSessionDto>>> GetUserLoginHistoryAsync(QueryDto queryDto);

        /// <summary>
        /// On acceptance the result is the collection of dairy roles, not a bool.
        /// </summary>
        Task<RestResult<CollectionDto<UserDairyRoleDto>>> AcceptInviteToDairyAsync(ulong dairyId);

        Task<RestResult<bool>> DeclineInviteToDairyAsync(ulong dairyId);

        Task<RestResult<bool>> CancelAccessRequestToDairyAsync(ulong dairyId);

        Task<RestResult<QueryResultDto<DairyAccessRequestDto>>> GetUserDairyAccessRequestsAsync(AccessRequestQueryDto filter);

        /// <summary>
        /// Takes an UploadFile from the RestClient namespace and returns an UploadDto describing
        /// the stored image.
        /// </summary>
        Task<RestResult<UploadDto>> UpdateAvatarAsync(UploadFile image);

        Task<RestResult<bool>> RemoveMyDairyAccessAsync(ulong dairyId);

        /// <summary>
        /// Like AcceptInviteToDairyAsync, this returns the granted roles, here as company roles.
        /// </summary>
        Task<RestResult<CollectionDto<UserCompanyRoleDto>>> AcceptInviteToCompanyAsync(ulong companyId);

        Task<RestResult<bool>> DeclineInviteToCompanyAsync(ulong companyId);

        Task<RestResult<bool>> RemoveMyCompanyAccessAsync(ulong companyId);
    }
}
