using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// Product calls scoped to a dairy and optionally a vendor; none of the list calls take paging,
    /// so each returns the full set.
    /// </summary>
    public interface IProductsClient
    {
        /// <summary>
        ///     Client used to get a generic list of Product (Feeds/Premixes)
        /// </summary>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/products")]
        Task<RestResult<CollectionDto<ProductDto>>> GetByDairyAsync(ulong dairyId);

        /// <summary>
        ///     Client used to get a generic list of Products (Feeds/Premixes) by vendor
        /// </summary>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/vendors/{vendorId}/products")]
        Task<RestResult<CollectionDto<ProductDto>>> GetByVendorAsync(ulong dairyId, ulong vendorId);
        /// <summary>
        ///     Client used to get a list of Product Feeds
        /// </summary>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/feedingstrategies/feedproducts")]
        Task<RestResult<CollectionDto<FeedProductDto>>> GetFeedProductsByDairyAsync(ulong dairyId);

        /// <summary>
        ///     Client used to set/modify the the vendor Products (Feeds/Premixes)
        /// </summary>
        /// <returns></returns>
        [Post("/dairies/{dairyId}/vendors/{vendorId}/products")]
        Task<RestResult<bool>> AssignVendorProductsAsync(ulong dairyId, ulong vendorId, IList<ProductDto> products);
    }
}
