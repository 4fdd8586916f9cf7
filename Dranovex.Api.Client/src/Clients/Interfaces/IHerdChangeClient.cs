/*
 * Declares the HTTP calls for herd change records, implemented by Refit. The calls read paged
 * changes for one animal or a whole dairy, the dairy's last activity, and the distinct users who
 * made changes. A cow-pen queue has one call to read queued change sets and one to acknowledge
 * changes by id. The two paged queries flatten HerdChangeQueryDto into the query string.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IHerdChangeClient
    {
        [Get("/dairies/{dairyId}/cows/{dairyCowId}/changes")]
        Task<RestResult<QueryResultDto<HerdChangeAlternativeDto>>> GetHerdChangesByAnimalAsync(ulong dairyId,
            ulong dairyCowId, [Query(Format = "")] HerdChangeQueryDto herdChangeQueryDto);

        /// <summary>
        /// The queue routes are not under /dairies, so neither queue call takes a dairy id.
        /// </summary>
        [Get("/CowPenQueue")]
        Task<RestResult<CollectionDto<HerdChangeSetDto>>> GetQueuedHerdChangesAsync();

        /// <summary>
        /// Acknowledges the given change ids with a PATCH on the same /CowPenQueue resource.
        /// </summary>
        [Patch("/CowPenQueue/acknowledge")]
        Task<RestResult<bool>> AcknowledgeHerdChangeQueueChangesAsync(ulong[] changeIds);

        [Get("/dairies/{dairyId}/changes")]
        Task<RestResult<QueryResultDto<HerdChangeSetChangeDto>>> GetDairyChangesAsync(ulong dairyId,
            [Query(Format = "")] HerdChangeQueryDto herdChangeQueryDto);

        [Get("/dairies/{dairyId}/changes/last-activity")]
        Task<RestResult<HerdChangeActivityDto>> GetLastActivityAsync(ulong dairyId);

        /// <summary>
        /// Lists the users who made changes across the dairy.
        /// GetHerdChangesDistinctUsersByAnimalAsync narrows this to one cow.
        /// </summary>
        [Get("/dairies/{dairyId}/changes/users")]
        Task<RestResult<CollectionDto<MinimalUserIdentityDto>>> GetHerdChangesDistinctUsers(ulong dairyId);

        [Get("/dairies/{dairyId}/cows/{dairyCowId}/changes/users")]
        Task<RestResult<CollectionDto<MinimalUserIdentityDto>>> GetHerdChangesDistinctUsersByAnimalAsync(
            ulong dairyId, ulong dairyCowId);
    }
}
