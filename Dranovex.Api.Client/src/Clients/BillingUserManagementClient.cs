/*
 * Lists, attaches and removes product features for a dairy by calling an injected IRestClient on
 * routes under "dairies/{dairyId}/features". The three list reads fetch a CollectionDto and hand
 * back only its Items. The create calls work on a single feature or on a batch. The delete call
 * reduces its reply to a RestResult<bool>.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class BillingUserManagementClient : IBillingUserManagementClient
    {
        private readonly IRestClient _restClient;

        #region constructors

        public BillingUserManagementClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Used by the list reads; the create and delete routes spell out "dairies" literally.
        /// </summary>
        private const string BaseUri = "dairies";

        public async Task<RestResult<IList<ProductFeatureBundleDto>>> GetAllFeaturesAsync(ulong dairyId)
        {
            var result = await _restClient.GetAsync<CollectionDto<ProductFeatureBundleDto>>($"{BaseUri}/{dairyId}/features/gallery/all");

            // MapResponseValue replaces the collection with its Items, and the null-conditional
            // maps a null body to null instead of throwing.
            return result.MapResponseValue(r => r?.Items);
        }

        public async Task<RestResult<IList<DairyProductFeatureDto>>> GetByDairyProductTypeAsync(ulong dairyId)
        {
            var result = await _restClient.GetAsync<CollectionDto<DairyProductFeatureDto>>($"{BaseUri}/{dairyId}/features/gallery");

            return result.MapResponseValue(r => r?.Items);
        }

        public async Task<RestResult<IList<DairyProductFeatureDto>>> GetProductFeaturesWithAssignments(ulong dairyId)
        {
            var result = await _restClient.GetAsync<CollectionDto<DairyProductFeatureDto>>($"{BaseUri}/{dairyId}/features/gallery/assigned");

            return result.MapResponseValue(r => r?.Items);
        }

        /// <summary>
        /// The feature id in the route says what to attach, and no body is sent.
        /// </summary>
        public async Task<RestResult<DairyProductFeatureDto>> CreateDairyProductFeatureAsync(ulong dairyId, ulong productFeatureId) =>
            await _restClient.PostAsync<DairyProductFeatureDto>($"dairies/{dairyId}/features/{productFeatureId}", null);

        /// <summary>
        /// The reply is read as a string, and only its outcome is kept.
        /// </summary>
        public async Task<RestResult<bool>> DeleteDairyProductFeatureAsync(ulong dairyId, ulong dairyProductFeatureId) =>
            (await _restClient.DeleteAsync<string>($"dairies/{dairyId}/features/{dairyProductFeatureId}")).ToBooleanRestResult();

        /// <summary>
        /// The whole list is posted in one request, and the collection from the reply is returned
        /// unchanged.
        /// </summary>
        public async Task<RestResult<CollectionDto<DairyProductFeatureDto>>> CreateDairyProductFeaturesAsync(ulong dairyId,
            List<DairyProductFeatureDto> dairyProductFeatures) =>
            await _restClient.PostAsync<CollectionDto<DairyProductFeatureDto>>($"dairies/{dairyId}/features", dairyProductFeatures);

        #endregion methods
    }
}
