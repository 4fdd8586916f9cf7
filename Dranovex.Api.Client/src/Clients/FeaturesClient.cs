/*
 * Manages features identified by a string key: their roles, the users and dairies assigned to
 * them, invites, and per-dairy health and herd summaries. Each method builds a route under
 * features, adding query strings from the DTOs' AsQueryString or an escaped email, and sends it
 * through the injected REST client. Reads return typed DTOs, while assignment, removal and resend
 * calls collapse their response into a bool result with ToBooleanRestResult.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients
{
    public class FeaturesClient : IFeaturesClient
    {
        /// <summary>
        /// Prefix for the routes written with BaseUri; the other methods spell out the same
        /// "features" text directly in their route strings.
        /// </summary>
        private const string BaseUri = "features";
        private readonly IRestClient _restClient;

        public FeaturesClient(IRestClient restClient) => _restClient = restClient;

        public async Task<RestResult<List<FeatureRoleDto>>> GetFeatureRolesAsync(string featureKey)
            => await _restClient.GetAsync<List<FeatureRoleDto>>($"features/{featureKey}/roles");

        /// <summary>
        /// Paging and filter values come only from queryDto.AsQueryString, appended after '?'; the
        /// method adds nothing else to the query.
        /// </summary>
        public async Task<RestResult<PaginatedResult<MinimalUserIdentityDto>>> GetUsersByFeatureRoleIdAsync(
     string featureKey,
     ulong featureRoleId,
     QueryDto queryDto)
            => await _restClient.GetAsync<PaginatedResult<MinimalUserIdentityDto>>(
                $"{BaseUri}/{featureKey}/roles/{featureRoleId}/users?{queryDto.AsQueryString()}");

        /// <summary>
        /// The email is escaped, so characters such as '+' or '&amp;' reach the server as typed.
        /// </summary>
        public async Task<RestResult<FeatureEmailStatusDto>> GetEmailStatusAsync(string featureKey, string email)
            => await _restClient.GetAsync<FeatureEmailStatusDto>($"features/{featureKey}/assign?email={Uri.EscapeDataString(email)}");

        /// <summary>
        /// Posts the invite to the assign route; the response is read as a FeatureInviteDto but
        /// returned only as a bool result.
        /// </summary>
        public async Task<RestResult<bool>> AssignUserToFeatureAsync(string featureKey, FeatureInviteDto invite)
        {
            var response = await _restClient.PostAsync<FeatureInviteDto>($"features/{featureKey}/assign", invite);

            return response.ToBooleanRestResult();
        }

        /// <summary>
        /// Uses PUT on the same assign route that AssignUserToFeatureAsync posts to; the HTTP
        /// method alone separates an invite from a role update.
        /// </summary>
        public async Task<RestResult<bool>> UpdateUserFeatureRolesAsync(string featureKey, UserFeatureRolesUpdateDto userFeatureRolesUpdateDto)
        {
            var response = await _restClient.PutAsync<UserFeatureRolesUpdateDto>($"features/{featureKey}/assign", userFeatureRolesUpdateDto);

            return response.ToBooleanRestResult();
        }

        public async Task<RestResult<QueryResultDto<FeatureMinimalUserIdentityDto>>> GetFeatureUsersAsync(string featureKey, FeatureUserQueryDto queryDto, FeatureUserSort sortBy, SortingOrder sortOrder)
        {
            // The sort field and order are wrapped in a SortingDto, so its own AsQueryString can
            // render them next to the filter query.
            var querySortDto = new SortingDto<FeatureUserSort>
            {
                Field = sortBy,
                Order = sortOrder,
            };
            // The two query strings are joined with '&' after a single '?'. Example: for key k, a
            // filter part x=1 and a sort part y=2 give features/k/users?x=1&y=2.
            var route = $"features/{featureKey}/users?{queryDto.AsQueryString()}&{querySortDto.AsQueryString()}";

            return await _restClient.GetAsync<QueryResultDto<FeatureMinimalUserIdentityDto>>(route);
        }

        public async Task<RestResult<QueryResultDto<FeatureDairyDto>>> GetFeatureDairiesAsync(string featureKey, FeatureDairyQueryDto queryDto)
        {
            var route = $"features/{featureKey}/dairies?{queryDto.AsQueryString()}";

            return await _restClient.GetAsync<QueryResultDto<FeatureDairyDto>>(route);
        }

        /// <summary>
        /// Sends a DELETE naming one user under the feature's users route.
        /// </summary>
        public async Task<RestResult<bool>> RemoveUserFromFeatureAsync(string featureKey, ulong userId)
        {
            var response = await _restClient.DeleteAsync<bool>($"{BaseUri}/{featureKey}/users/{userId}");

            return response.ToBooleanRestResult();
        }

        /// <summary>
        /// The only route here without a feature key: users are looked up by dairy id and outgoing
        /// integration id.
        /// </summary>
        public async Task<RestResult<CollectionDto<FeatureMinimalUserIdentityDto>>> GetFeatureUsersByDairyAsync(ulong dairyId, ulong outgoingIntegrationId)
        {
            var route = $"{BaseUri}/dairies/{dairyId}/outgoingIntegrations/{outgoingIntegrationId}/users";
            
            return await _restClient.GetAsync<CollectionDto<FeatureMinimalUserIdentityDto>>(route);
        }

        /// <summary>
        /// Sends the list of dairy ids as the body to link one user to many dairies;
        /// AssignUsersToDairyAsync does the reverse, linking many users to one dairy.
        /// </summary>
        public async Task<RestResult<bool>> AssignUserToDairiesAsync(string featureKey, ulong userId, IList<ulong> dairyIds)
        {
            var response = await _restClient.PostAsync<bool>($"{BaseUri}/{featureKey}/users/{userId}/dairies", dairyIds);

            return response.ToBooleanRestResult();
        }

        /// <summary>
        /// A POST with a null body; the feature key and user id in the path are all the request
        /// carries.
        /// </summary>
        public async Task<RestResult<bool>> ResendInviteToUserAsync(string featureKey, ulong userId)
        {
            var response = await _restClient.PostAsync<bool>($"{BaseUri}/{featureKey}/users/{userId}/resend", null);

            return response.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> AssignUsersToDairyAsync(string featureKey, ulong dairyId, IList<ulong> userIds)
        {
            var response = await _restClient.PostAsync<bool>($"{BaseUri}/{featureKey}/dairies/{dairyId}/users", userIds);

            return response.ToBooleanRestResult();
        }

        /// <summary>
        /// A DELETE that carries a body, the list of dairy ids, on the feature's dairies route, so
        /// several dairies go in one request.
        /// </summary>
        public async Task<RestResult<bool>> RemoveDairiesFromFeatureAsync(string featureKey, IList<ulong> dairyIds)
        {
            var response = await _restClient.DeleteAsync<bool>($"features/{featureKey}/dairies", dairyIds);

            return response.ToBooleanRestResult();
        }

        /// <summary>
        /// The date range DTO is rendered as the query string of the health route for that feature
        /// and dairy.
        /// </summary>
        public async Task<RestResult<CowHealthEventsSummaryDto>> GetHealthEventsByDairyAsync(string featureKey, ulong dairyId, DateRangeQueryDto dateRangeQueryDto)
        {
            var route = $"{BaseUri}/{featureKey}/dairies/{dairyId}/health?{dateRangeQueryDto.AsQueryString()}";
            
            return await _restClient.GetAsync<CowHealthEventsSummaryDto>(route);
        }

        /// <summary>
        /// Same path shape as the health route, with herd in place of health and no query string.
        /// </summary>
        public async Task<RestResult<HerdAssessmentDto>> GetHerdAssessmentByDairyAsync(string featureKey, ulong dairyId)
        {
            var route = $"{BaseUri}/{featureKey}/dairies/{dairyId}/herd";
            
            return await _restClient.GetAsync<HerdAssessmentDto>(route);
        }
    }
}
