/*
 * Single Refit call that lists a dairy's feed locations as a CollectionDto of FeedLocationDto.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IFeedLocationsClient
    {
        [Get("/dairies/{dairyId}/feedlocations")]
        Task<RestResult<CollectionDto<FeedLocationDto>>> GetAsync(ulong dairyId);
    }
}
