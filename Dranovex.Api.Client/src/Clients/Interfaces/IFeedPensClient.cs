/*
 * Refit call that lists a dairy's feed pens. Three nullable query values default to null: whether
 * pens are enabled for feeding, whether to include daily pen history, and how many days of it to
 * include.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IFeedPensClient
    {
        [Get("/dairies/{dairyId}/feedpens")]
        Task<RestResult<CollectionDto<FeedPenDto>>> GetAsync(ulong dairyId, [Query(CollectionFormat.Multi)] bool? isEnabledForFeeding = null, [Query(CollectionFormat.Multi)] bool? includePenDailyHistory = null, [Query(CollectionFormat.Multi)] int? daysOfPenDailyHistoryToInclude = null);
    }
}
