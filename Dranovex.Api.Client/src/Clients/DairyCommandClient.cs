/*
 * Sends herd command requests for one dairy through an injected IRestClient and returns typed
 * RestResult values. Execution, cached-result reads and report generation share the
 * "herd/{dairyId}/commands/execute" path, extended by a result key and then a report format.
 * Activity history lives under the "dairies" prefix instead.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients
{
    public class DairyCommandClient : IDairyCommandClient
    {
        /// <summary>
        /// Used only by the two history calls; the execute paths spell out "herd/" directly.
        /// </summary>
        private const string BaseUri = "dairies";

        private readonly IRestClient _restClient;

        public DairyCommandClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<CollectionDto<CommandResultIdentityDto>>> ExecuteAndStoreStatement(ulong dairyId, HerdStatementDto herdStatementDto)
            => await _restClient.PostAsync<CollectionDto<CommandResultIdentityDto>>($"herd/{dairyId}/commands/execute", herdStatementDto);

        /// <summary>
        /// With dairyId 7, resultKey "abc" and reportFormat "pdf", this posts the configuration to
        /// "herd/7/commands/execute/abc/pdf" and returns the response as raw bytes; both strings
        /// are inserted into the path without escaping.
        /// </summary>
        public async Task<RestResult<byte[]>> GenerateReportFromCache(ulong dairyId, string resultKey, string reportFormat, CommandReportConfigurationDto commandReportConfigurationDto)
            => await _restClient.PostAsync<byte[]>($"herd/{dairyId}/commands/execute/{resultKey}/{reportFormat}", commandReportConfigurationDto);

        public async Task<RestResult<ListCommandResultDto>> GetCommandResultAsync(ulong dairyId, string resultKey)
            => await _restClient.GetAsync<ListCommandResultDto>($"herd/{dairyId}/commands/execute/{resultKey}");

        public async Task<RestResult<QueryResultDto<CommandActivityLogDto>>> GetCommandActivityLogsAsync(ulong dairyId, CommandActivityLogQueryDto queryDto)
            => await _restClient.GetAsync<QueryResultDto<CommandActivityLogDto>>(
                $"{BaseUri}/{dairyId}/commands/history?{queryDto.AsQueryString()}");

        public async Task<RestResult<CollectionDto<MinimalUserIdentityDto>>> GetCommandActivityLogUsersAsync(ulong dairyId)
            => await _restClient.GetAsync<CollectionDto<MinimalUserIdentityDto>>(
                $"{BaseUri}/{dairyId}/commands/history/users");
    }
}
