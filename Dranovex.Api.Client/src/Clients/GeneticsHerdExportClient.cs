using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients
{
    /// <inheritdoc/>
    public class GeneticsHerdExportClient : IGeneticsHerdExportClient
    {
        /// <summary>
        /// Only some routes use this constant; the others spell out "features/..." or "herd/..."
        /// directly.
        /// </summary>
        private const string BaseUri = "herd";

        /// <summary>
        /// Shared rest client passed in by the caller; this class does not create or dispose it.
        /// </summary>
        private readonly IRestClient _restClient;

        /// <summary>
        ///     Initializes a new instance of the <see cref="GeneticsHerdExportClient" /> class.
        /// </summary>
        /// <param name="restClient">The rest client to use.</param>
        public GeneticsHerdExportClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <inheritdoc/>
        public async Task<RestResult<bool>> ExportDairyCowsForGeneticsAsync(string featureKey, ulong dairyId, ulong geneticPlanId)
        {
            // The plan id is only in the path and no body is sent; the returned bool is collapsed
            // into the result's success.
            var response = await _restClient
                .PostAsync<bool>($"features/{featureKey}/{dairyId}/herd/export/{geneticPlanId}");
            return response.ToBooleanRestResult();
        }

        /// <inheritdoc/>
        public async Task<RestResult<GeneticsDairyExportDto>> GetDairySummaryForGeneticsAsync(string featureKey, ulong dairyId)
        {
            // Unlike the herd routes, the feature key comes right after "features" and before the
            // dairy id.
            var request = await _restClient.GetAsync<GeneticsDairyExportDto>($"features/{featureKey}/{dairyId}/export");
            return request;
        }

        /// <inheritdoc/>
        public async Task<RestResult<MissingParentageDto>> GetMissingParentageAsync(string featureKey, ulong dairyId)
        {
            // Here the feature key sits between "herd" and "dairies", a different order from the
            // "features/" routes.
            return await _restClient.GetAsync<MissingParentageDto>($"{BaseUri}/{featureKey}/dairies/{dairyId}/missingParentage");
        }

        /// <summary>
        /// Gets the dairy cow group mature equivalent milk asynchronously.
        /// </summary>
        /// <param name="dairyId">The dairy unique identifier.</param>
        /// <param name="dairyCowsGroupDtos">The dairy cow group DTOs.</param>
        /// <returns>The rest result of the http query executed.</returns>
        public async Task<RestResult<IList<DairyCowsGroupMatureEquivalentMilkDto>>> GetDairyCowGroupsMatureEquivalentMilkAsync(ulong dairyId, IList<DairyCowsGroupDto> dairyCowsGroupDtos)
        {
            // A POST is used so the group list can go in the body; each returned entry is a milk
            // value for one group.
            var request = await _restClient.PostAsync<IList<DairyCowsGroupMatureEquivalentMilkDto>>($"{BaseUri}/dairies/{dairyId}/matureEquivalentMilk", dairyCowsGroupDtos);
            return request;
        }

        /// <summary>
        /// Gets the still birth percentages of the dairy cow groups.
        /// </summary>
        /// <param name="dairyCowsGroupsDtos">The dairy cow group DTOs.</param>
        /// <param name="queryDto">The date range query DTO.</param>
        /// <returns>The rest result of the http query executed.</returns>
        public async Task<RestResult<IList<DairyCowsGroupStillbirthPercentageDto>>> GetStillBirthPercentagesGroupsAsync(IList<DairyCowsGroupDto> dairyCowsGroupsDtos, DateRangeQueryDto queryDto)
        {
            // No dairy or feature key is in the route; the groups travel in the body and the date
            // range in the query string.
            var request = await _restClient.PostAsync<IList<DairyCowsGroupStillbirthPercentageDto>>($"herd/stillbirth?{queryDto.AsQueryString()}", dairyCowsGroupsDtos);
            return request;
        }

        /// <inheritdoc/>
        public async Task<RestResult<IList<GeneticsAnimalExportDto>>> GetIsoIdDuplicateAnimalsAsync(string featureKey, ulong dairyId)
        {
            // Returns the duplicate animals as data; the export below returns the same route with
            // "/export" as a stream.
            var result = await _restClient.GetAsync<IList<GeneticsAnimalExportDto>>($"features/{featureKey}/{dairyId}/herd/duplicates");
            return result;
        }

        /// <inheritdoc/>
        public async Task<RestResult<Stream>> ExportIsoIdDuplicateAnimalsAsync(string featureKey, ulong dairyId)
        {
            // The caller owns the returned stream and should dispose it.
            var result = await _restClient.GetAsync<Stream>($"features/{featureKey}/{dairyId}/herd/duplicates/export");
            return result;
        }

        /// <inheritdoc/>
        public async Task<RestResult<string>> GetHerdPredominantBreedCodeAsync(string featureKey, ulong dairyId)
        {
            // The result is read as a plain string rather than a dto.
            var result = await _restClient.GetAsync<string>($"herd/{featureKey}/dairies/{dairyId}/predominantBreed");
            return result;
        }
    }
}
