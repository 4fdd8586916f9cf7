/*
 * Declares a Refit contract with a single GET that lists a dairy's feed product locations,
 * returned as a CollectionDto of FeedProductLocationDto.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IProductLocationsClient
    {
        [Get("/dairies/{dairyId}/feedingstrategies/productlocations")]
        Task<RestResult<CollectionDto<FeedProductLocationDto>>> GetFeedProductLocationsByDairyAsync(ulong dairyId);
    }
}
