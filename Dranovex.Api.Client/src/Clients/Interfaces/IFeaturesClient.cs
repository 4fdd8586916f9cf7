/*
 * Refit contract for feature-scoped administration of users and dairies. It covers roles and users
 * per feature, invitations and role updates, assigning users and dairies to each other, and
 * per-dairy health and herd summaries. Most routes are keyed by a featureKey string. List calls
 * take query DTOs that are flattened into query-string pairs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IFeaturesClient
    {
        [Get("/features/{featureKey}/roles")]
        Task<RestResult<List<FeatureRoleDto>>> GetFeatureRolesAsync(string featureKey);

        /// <summary>
        /// The query part is written into the template, and featureKey fills ?featureKey=. AliasAs
        /// maps featureRoleId onto the {userId} path segment, so the value in that segment is a
        /// feature role id.
        /// </summary>
        [Get("/features/users/{userId}/roles?featureKey={featureKey}")]
        Task<RestResult<PaginatedResult<MinimalUserIdentityDto>>> GetUsersByFeatureRoleIdAsync(string featureKey, [AliasAs("userId")] ulong featureRoleId,
            [Query(CollectionFormat.Multi)] QueryDto queryDto);

        /// <summary>
        /// AliasAs("email") fixes the query key, giving ?email= followed by the value.
        /// </summary>
        [Get("/features/{featureKey}/email")]
        Task<RestResult<FeatureEmailStatusDto>> GetEmailStatusAsync(string featureKey, [AliasAs("email")] string email);

        [Post("/features/{featureKey}/users")]
        Task<RestResult<bool>> AssignUserToFeatureAsync(string featureKey, [Body] FeatureInviteDto invite);

        [Post("/features/{featureKey}/users/roles")]
        Task<RestResult<bool>> UpdateUserFeatureRolesAsync(string featureKey, [Body] UserFeatureRolesUpdateDto userFeatureRolesUpdateDto);

        /// <summary>
        /// Filtering comes from queryDto, while the sort field and the order are separate query
        /// values typed by FeatureUserSort and SortingOrder.
        /// </summary>
        [Get("/features/{featureKey}/users")]
        Task<RestResult<QueryResultDto<FeatureMinimalUserIdentityDto>>> GetFeatureUsersAsync(string featureKey,
            [Query(CollectionFormat.Multi)] FeatureUserQueryDto queryDto, [Query(CollectionFormat.Multi)] FeatureUserSort sortBy,
            [Query(CollectionFormat.Multi)] SortingOrder sortOrder);

        [Get("/features/{featureKey}/dairies")]
        Task<RestResult<QueryResultDto<FeatureDairyDto>>> GetFeatureDairiesAsync(string featureKey,
            [Query(CollectionFormat.Multi)] FeatureDairyQueryDto queryDto);

        [Delete("/features/{featureKey}/users/{userId}")]
        Task<RestResult<bool>> RemoveUserFromFeatureAsync(string featureKey, ulong userId);

        /// <summary>
        /// Both values fill the literal query string by name, so their order in the signature need
        /// not match the template. No featureKey is involved.
        /// </summary>
        [Get("/features/users?outgoingIntegrationId={outgoingIntegrationId}&dairyId={dairyId}")]
        Task<RestResult<CollectionDto<FeatureMinimalUserIdentityDto>>> GetFeatureUsersByDairyAsync(ulong dairyId,
            ulong outgoingIntegrationId);

        /// <summary>
        /// This call and the one after AssignUsersToDairyAsync mirror each other: one user to a
        /// list of dairies, or one dairy to a list of users. Each list is sent as a JSON array
        /// body.
        /// </summary>
        [Post("/features/{featureKey}/users/{userId}/dairies")]
        Task<RestResult<bool>> AssignUserToDairiesAsync(string featureKey, ulong userId, [Body] IList<ulong> dairyIds);

        [Post("/features/{featureKey}/users/{userId}/resend")]
        Task<RestResult<bool>> ResendInviteToUserAsync(string featureKey, ulong userId);

        [Post("/features/{featureKey}/dairies/{dairyId}/users")]
        Task<RestResult<bool>> AssignUsersToDairyAsync(string featureKey, ulong dairyId, [Body] IList<ulong> userIds);

        /// <summary>
        /// Dairies are removed by a POST with the id list in the body, not by a DELETE.
        /// </summary>
        [Post("/features/{featureKey}/dairies/remove")]
        Task<RestResult<bool>> RemoveDairiesFromFeatureAsync(string featureKey, [Body] IList<ulong> dairyIds);

        /// <summary>
        /// The date range DTO is flattened into query-string pairs.
        /// </summary>
        [Get("/features/{featureKey}/dairies/{dairyId}/healthevents")]
        Task<RestResult<CowHealthEventsSummaryDto>> GetHealthEventsByDairyAsync(string featureKey, ulong dairyId,
            [Query(CollectionFormat.Multi)] DateRangeQueryDto dateRangeQueryDto);

        [Get("/features/{featureKey}/dairies/{dairyId}/herdassessment")]
        Task<RestResult<HerdAssessmentDto>> GetHerdAssessmentByDairyAsync(string featureKey, ulong dairyId);
    }
}
