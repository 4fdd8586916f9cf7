using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// No Refit attributes here, so routes live in the implementing class. Features are keyed by
    /// DairyProductType or by dairy.
    /// </summary>
    public interface IProductFeatureManagementClient
    {
        /// <summary>
        ///     Calls to get dairy enabled features by product type
        /// </summary>
        /// <param name="dairyId"></param>
        /// <returns></returns>
        Task<RestResult<DairyFeaturesDto>> GetProductTypeFeaturesAsync(ulong dairyId);

        /// <summary>
        ///     Calls to get default features by product type
        /// </summary>
        /// <param name="dairyProductType"></param>
        /// <returns></returns>
        Task<RestResult<DairyFeaturesDto>> GetByProductTypeAsync(DairyProductType dairyProductType);

        /// <summary>
        ///     Calls to update Product Type
        /// </summary>
        /// <param name="dairyProductType"></param>
        /// <param name="productTypeFeature"></param>
        /// <returns></returns>
        Task<RestResult<bool>> UpdateProductTypeAsync(DairyProductType dairyProductType,
            ProductTypeFeaturesDto productTypeFeature);
    }
}
