/*
 * Refit call that lists a dairy's feed vendors. includeProducts goes as a query value, false by
 * default, and results come back as a CollectionDto of VendorDto.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IFeedVendorsClient
    {
        [Get("/dairies/{dairyId}/feedvendors")]
        Task<RestResult<CollectionDto<VendorDto>>> GetAsync(ulong dairyId, [Query(CollectionFormat.Multi)] bool includeProducts = false);
    }
}
