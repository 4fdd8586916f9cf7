using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// A client for accessing dairy features endpoints in the API.
    /// </summary>
    public interface IBillingUserManagementClient
    {
        /// <summary>
        /// Retrieves a list of all features .
        /// </summary>
        /// <returns>A <see cref="Task"/> that returns a list of <see cref="ProductFeatureBundleDto"/>.</returns>
        [Get("/dairies/{dairyId}/features")]
        Task<RestResult<IList<ProductFeatureBundleDto>>> GetAllFeaturesAsync(ulong dairyId);

        /// <summary>
        /// Retrieves a list of product features feature for a specified dairy and product type.
        /// </summary>
        /// <returns>A <see cref="Task"/> that returns a list of <see cref="DairyProductFeatureDto"/>.</returns>
        [Get("/dairies/{dairyId}/features/productType")]
        Task<RestResult<IList<DairyProductFeatureDto>>> GetByDairyProductTypeAsync(ulong dairyId);

        /// <summary>
        /// Retrieves a list of product features and assignments for a specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy ID to retrieve the user management details for.</param>
        /// <returns>A <see cref="Task"/> that returns a list of <see cref="DairyProductFeatureDto"/>.</returns>
        [Get("/dairies/{dairyId}/features/sku")]
        Task<RestResult<IList<DairyProductFeatureDto>>> GetProductFeaturesWithAssignments(ulong dairyId);

        /// <summary>
        /// Creates a new dairy product feature asynchronously.
        /// </summary>
        /// <param name="dairyId">The dairie ID to create the product feature for.</param>
        /// <param name="productFeatureId">The product feature to create.</param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation, returning the created <see cref="DairyProductFeatureDto"/>.</returns>
        [Post("/dairies/{dairyId}/features/{productFeatureId}")]
        Task<RestResult<DairyProductFeatureDto>> CreateDairyProductFeatureAsync(ulong dairyId, ulong productFeatureId);

        /// <summary>
        /// Deletes a dairy product feature asynchronously.
        /// </summary>
        /// <param name="dairyId">The dairie ID to delete the feature for.</param>
        /// <param name="dairyProductFeatureId">The ID of the feature to delete.</param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        [Delete("/dairies/{dairyId}/features/{dairyProductFeatureId}")]
        Task<RestResult<bool>> DeleteDairyProductFeatureAsync(ulong dairyId, ulong dairyProductFeatureId);

        /// <summary>
        /// Creates multiple dairy product features asynchronously.
        /// </summary>
        /// <param name="dairyId">The dairie ID to create the product features for.</param>
        /// <param name="dairyProductFeatures">The list of product features to create.</param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation, returning the created <see cref="DairyProductFeatureDto"/> objects.</returns>
        [Post("/dairies/{dairyId}/features")]
        Task<RestResult<CollectionDto<DairyProductFeatureDto>>> CreateDairyProductFeaturesAsync(ulong dairyId, [Body] List<DairyProductFeatureDto> dairyProductFeatures);
    }
}
