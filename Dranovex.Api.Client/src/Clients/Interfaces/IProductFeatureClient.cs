using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// Carries no Refit route attributes, so an implementation must supply the HTTP calls itself
    /// rather than Refit generating them.
    /// </summary>
    public interface IProductFeatureClient
    {
        /// <summary>
        ///     Calls to get all product features (include past featured ones)
        /// </summary>
        /// <returns></returns>
        Task<RestResult<QueryResultDto<ProductFeatureBundleDto>>> GetProductFeaturesAsync(
            PaginationQueryDto paginationQueryDto);

        /// <summary>
        ///     Calls to get a product feature by id
        /// </summary>
        /// <param name="productFeatureId"></param>
        /// <returns></returns>
        Task<RestResult<ProductFeatureBundleDto>> GetProductFeatureByIdAsync(ulong productFeatureId);

        /// <summary>
        ///     Calls to insert a new product feature
        /// </summary>
        /// <param name="productFeatureBundleDto"></param>
        /// <returns></returns>
        Task<RestResult<ProductFeatureBundleDto>> InsertProductFeatureAsync(
            ProductFeatureBundleUpsertDto productFeatureBundleDto);

        /// <summary>
        ///     Calls to update product feature
        /// </summary>
        /// <param name="productFeatureId"></param>
        /// <param name="productFeatureBundleDto"></param>
        /// <returns></returns>
        Task<RestResult<bool>> UpdateProductFeatureAsync(ulong productFeatureId,
            ProductFeatureBundleUpsertDto productFeatureBundleDto);
    }
}
