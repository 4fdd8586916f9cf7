/*
 * Declares two GET calls for feed locations, implemented by Refit: all of a dairy's locations,
 * optionally with products, and the locations of one product chosen by type and id.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;
using Dranovex.Models.Feed;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface ILocationsClient
    {
        /// <summary>
        /// includeProducts defaults to false and is sent as a query value.
        /// </summary>
        [Get("/dairies/{dairyId}/feed/locations")]
        Task<RestResult<CollectionDto<LocationDto>>> GetAsync(ulong dairyId, [Query(Format = "")]bool includeProducts = false);

        [Get("/dairies/{dairyId}/feed/products/types/{productType}/{productId}/locations")]
        Task<RestResult<CollectionDto<LocationDto>>> GetByProductAsync(ulong dairyId, ProductType productType, ulong productId);
    }
}
