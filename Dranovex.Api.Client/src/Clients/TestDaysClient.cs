/*
 * Reads and uploads cow test-day data for a dairy under the "herd/{dairyId}" route. Summaries can
 * be listed for the whole dairy, for one pen or for one zone, and the per-cow results of a single
 * summary can be paged. Each query DTO is turned into a query string by AsQueryString and appended
 * after "?". Uploading posts a collection of ingestion DTOs to the same path the by-dairy listing
 * reads, so the two differ only by HTTP verb. The injected IRestClient is the only shared state.
 */
using System.Threading.Tasks;

using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients
{

    public class TestDaysClient : ITestDaysClient
    {
        private const string BaseUri = "herd";
        /// <summary>
        /// Protected, so derived clients can send requests through the same instance.
        /// </summary>
        protected readonly IRestClient _restClient;

        public TestDaysClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<QueryResultDto<TestDaySummaryDto>>> GetTestDaySummariesByDairyAsync(ulong dairyId, TestDaySummaryByDairyQueryDto queryDto)
        {
            // For dairyId 7 the request is "herd/7/testdays?" followed by the serialized query.
            return await _restClient.GetAsync<QueryResultDto<TestDaySummaryDto>>($"{BaseUri}/{dairyId}/testdays?{queryDto.AsQueryString()}");
        }

        public async Task<RestResult<QueryResultDto<TestDaySummaryDto>>> GetTestDaySummariesByPenAsync(ulong dairyId, ulong penId, TestDaySummaryQueryDto queryDto)
        {
            // Pen-scoped, for example dairyId 7 and penId 3 give "herd/7/pens/3/testdays?…"; this
            // takes the plain summary query DTO rather than the by-dairy one.
            return await _restClient.GetAsync<QueryResultDto<TestDaySummaryDto>>($"{BaseUri}/{dairyId}/pens/{penId}/testdays?{queryDto.AsQueryString()}");
        }

        public async Task<RestResult<QueryResultDto<TestDaySummaryDto>>> GetTestDaySummariesByZoneAsync(ulong dairyId, ulong zoneId, TestDaySummaryQueryDto queryDto)
        {
            // Same shape as the pen route, with "zones/{zoneId}" in place of the pen segment.
            return await _restClient.GetAsync<QueryResultDto<TestDaySummaryDto>>($"{BaseUri}/{dairyId}/zones/{zoneId}/testdays?{queryDto.AsQueryString()}");
        }

        public async Task<RestResult<QueryResultDto<CowTestDayDto>>> GetHerdTestDaysAsync(ulong dairyId, ulong testDaySummaryId, PaginationQueryDto queryDto)
        {
            // Uses the summary id from a listed TestDaySummaryDto to page through the per-cow
            // results behind it.
            return await _restClient.GetAsync<QueryResultDto<CowTestDayDto>>($"{BaseUri}/{dairyId}/testdays/{testDaySummaryId}/results?{queryDto.AsQueryString()}");
        }

        public async Task<RestResult<CollectionDto<CowTestDayDto>>> GetCurrentTestDayResultsAsync(ulong dairyId)
        {
            // Returns an unpaged collection, so every cow result for the current test day comes
            // back in one response.
            return await _restClient.GetAsync<CollectionDto<CowTestDayDto>>($"{BaseUri}/{dairyId}/testdays/current/results");
        }

        public async Task<RestResult<bool>> UpdateTestDaysAsync(ulong dairyId, CollectionDto<TestDayIngestionDto> testDaysUpdateDto)
        {
            // A POST to "herd/{dairyId}/testdays" carrying the whole collection, with the response
            // passed through ToBooleanRestResult.
            return (await _restClient.PostAsync<bool>($"{BaseUri}/{dairyId}/testdays", testDaysUpdateDto)).ToBooleanRestResult();
        }

        public async Task<RestResult<QueryResultDto<TestDaySummaryDto>>> GetPensCurrentTestDaySummariesAsync(ulong dairyId, PaginationQueryDto queryDto)
        {
            // Paged summaries of the current test day, broken down by pen.
            return await _restClient.GetAsync<QueryResultDto<TestDaySummaryDto>>($"{BaseUri}/{dairyId}/testdays/current/pens?{queryDto.AsQueryString()}");
        }
    }
}
