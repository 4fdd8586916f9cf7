using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    /// <summary>
    ///     Client for herd changes endpoint.
    /// </summary>
    public class HerdChangeClient : IHerdChangeClient
    {
        /// <summary>
        /// Shared rest client passed in by the caller; this class does not create or dispose it.
        /// </summary>
        private readonly IRestClient _restClient;

        /// <summary>
        ///     Initializes a new instance of the <see cref="HerdChangeClient" /> class.
        /// </summary>
        /// <param name="restClient">The rest client to use.</param>
        public HerdChangeClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Gets the herd changes asynchronously by animal identifier.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="dairyCowId">The dairy cow identifier.</param>
        /// <param name="herdChangeQueryDto">The herd change query dto.</param>
        /// <returns>The rest result of the http query executed.</returns>
        public async Task<RestResult<QueryResultDto<HerdChangeAlternativeDto>>> GetHerdChangesByAnimalAsync(ulong dairyId, ulong dairyCowId, HerdChangeQueryDto herdChangeQueryDto)
        {
            // A null query dto throws here, before any request is sent.
            var query = herdChangeQueryDto.AsQueryString();
            // Results are paged in a query result dto rather than a plain collection.
            var result = await _restClient.GetAsync<QueryResultDto<HerdChangeAlternativeDto>>($"herd/{dairyId}/cows/{dairyCowId}/changes?{query}");
            return result;
        }

        /// <summary>
        ///     Gets queued herd changes.
        /// </summary>
        /// <remarks>
        ///     It retrieves queued herd-change sets and then marks the status for those herd-change sets to
        ///     <see cref="HerdChangeProcessStatus.EventProcessing" />.
        /// </remarks>
        /// <returns>The result.</returns>
        public async Task<RestResult<CollectionDto<HerdChangeSetDto>>> GetQueuedHerdChangesAsync()
        {
            // Not idempotent: per the remarks, the same call also moves the returned sets to
            // processing, so calling it again does not return them again.
            return await _restClient
                .GetAsync<CollectionDto<HerdChangeSetDto>>(
                    "integrations/zones/dairycomp/changes");
        }

        /// <summary>
        ///     Acknowledges herd change queue entries.
        /// </summary>
        /// <remarks>
        ///     Takes the herd-change queue entries for the specified ids and marks them as
        ///     completed. The actual herd-change sets are only marked as
        ///     <see cref="HerdChangeProcessStatus.EventProcessed" />
        ///     when all their queue entries have been marked as completed.
        /// </remarks>
        /// <param name="changeIds">The herd-change queue entry ids.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<bool>> AcknowledgeHerdChangeQueueChangesAsync(ulong[] changeIds)
        {
            // The ids travel in the PUT body on the same route the GET reads from. A set is only
            // marked processed once all of its entries have been acknowledged.
            return await _restClient
                .PutAsync<bool>(
                    "integrations/zones/dairycomp/changes", changeIds);
        }

        /// <summary>
        ///     Gets all herd changes that has yet been queued for a dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="herdChangeQueryDto">The herd change query dto.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<QueryResultDto<HerdChangeSetChangeDto>>> GetDairyChangesAsync(ulong dairyId, HerdChangeQueryDto herdChangeQueryDto)
        {
            // A null query dto throws here, before any request is sent.
            var query = herdChangeQueryDto.AsQueryString();
            // Returns individual changes for one dairy, with no change to their queue status.
            var result = await _restClient.GetAsync<QueryResultDto<HerdChangeSetChangeDto>>($"herd/{dairyId}/changes?{query}");
            return result;
        }

        /// <summary>
        /// Retrieves the latest herd change activity summary.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <returns>The rest result of the http query executed.</returns>
        public async Task<RestResult<HerdChangeActivityDto>> GetLastActivityAsync(
            ulong dairyId)
        {
            // Returns a single summary dto, not a list.
            return await _restClient
                .GetAsync<HerdChangeActivityDto>(
                    $"herd/{dairyId}/changes/summary");
        }

        /// <summary>
        /// Gets the distinct users that have captured animal changes.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <returns>The rest result of the http query executed.</returns>
        public async Task<RestResult<CollectionDto<MinimalUserIdentityDto>>>
            GetHerdChangesDistinctUsers(ulong dairyId)
        {
            // The users returned are limited to those who captured changes for this dairy.
            return await _restClient
                .GetAsync<CollectionDto<MinimalUserIdentityDto>>(
                    $"herd/{dairyId}/changes/users");
        }

        /// <summary>
        /// Gets the distinct users that have captures animal changes, for a specific animal.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="dairyCowId">The dairy cow identifier.</param>
        /// <returns>The rest result of the http query executed.</returns>
        public async Task<RestResult<CollectionDto<MinimalUserIdentityDto>>>
            GetHerdChangesDistinctUsersByAnimalAsync(
                ulong dairyId, ulong dairyCowId)
        {
            // The same as the dairy-wide users call, narrowed by the cow id in the path.
            return await _restClient
                .GetAsync<CollectionDto<MinimalUserIdentityDto>>(
                    $"herd/{dairyId}/cows/{dairyCowId}/changes/users");
        }

    }
}
