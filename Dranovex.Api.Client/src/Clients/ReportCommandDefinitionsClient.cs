/*
 * Reads gallery command definitions for a dairy and lists, fetches, creates, updates and deletes
 * report command definitions. Gallery calls go under dairies/{dairyId}, while definition calls use
 * the top-level reportCommands route, and all of them go through the injected IRestClient.
 */
namespace Dranovex.Api.Client.Clients
{

    using RestClient;
    using Result;
    using Interfaces;
    using Shared.Models;
    using Shared.Models.Ops;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class ReportCommandDefinitionsClient : IReportCommandDefinitionsClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public ReportCommandDefinitionsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<IList<GalleryCommandDefinitionDto>>> GetGalleryCommandDefinitionsAsync(ulong dairyId, GalleryCommandDefinitionQueryDto query = null)
        {
            // A null query leaves the path bare; otherwise the serialized query is appended after
            // a question mark.
            var queryString = query == null ? string.Empty : $"?{query.AsQueryString()}";
            var restResult = await _restClient.GetAsync<CollectionDto<GalleryCommandDefinitionDto>>($"{BaseUri}/{dairyId}/reportGallery{queryString}");
            // Unwraps the CollectionDto to its Items list; the null-conditional makes a null body
            // give a null list instead of throwing inside the lambda.
            return restResult.MapResponseValue<IList<GalleryCommandDefinitionDto>>(r => r?.Items);
        }

        public async Task<RestResult<QueryResultDto<ReportCommandDefinitionDto>>> GetReportCommandDefinitionsAsync(
                QueryDto query,
                bool includeDisabled = false,
                bool includeDeleted = false)
        {
            // Bool values interpolate as True or False, so the defaults append
            // &includeDisabled=False&includeDeleted=False.
            return await _restClient.GetAsync<QueryResultDto<ReportCommandDefinitionDto>>($"reportCommands?{query.AsQueryString()}&includeDisabled={includeDisabled}&includeDeleted={includeDeleted}");
        }

        public async Task<RestResult<ReportCommandDefinitionDto>> GetAsync(ulong reportCommandDefinitionId) => await _restClient.GetAsync<ReportCommandDefinitionDto>($"reportCommands/{reportCommandDefinitionId}");

        public async Task<RestResult<ReportCommandDefinitionDto>> CreateAsync(ReportCommandDefinitionUpsertDto reportCommandDefinition) => await _restClient.PostAsync<ReportCommandDefinitionDto>("reportCommands", reportCommandDefinition);

        /// <summary>
        /// Sends the update as a POST to reportCommands/{id} and returns the definition read from
        /// the response.
        /// </summary>
        public async Task<RestResult<ReportCommandDefinitionDto>> UpdateAsync(ulong reportCommandDefinitionId, ReportCommandDefinitionUpsertDto reportCommandDefinition) => await _restClient.PostAsync<ReportCommandDefinitionDto>($"reportCommands/{reportCommandDefinitionId}", reportCommandDefinition);

        /// <summary>
        /// The string-typed delete response is reduced to a bool result.
        /// </summary>
        public async Task<RestResult<bool>> DeleteAsync(ulong reportCommandDefinitionId) => (await _restClient.DeleteAsync<string>($"reportCommands/{reportCommandDefinitionId}")).ToBooleanRestResult();
    }
}
