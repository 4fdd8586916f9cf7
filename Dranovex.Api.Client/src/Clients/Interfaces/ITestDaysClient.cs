using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// Test day calls. The summary routes differ by scope: the herd, a pen (whose route has a fixed
    /// zones segment with no zone id), or a zone.
    /// </summary>
    public interface ITestDaysClient
    {
        /// <summary>
        /// Get a raw list of test days summaries by herd.
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="queryDto"></param>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/herdtestdays")]
        Task<RestResult<QueryResultDto<TestDaySummaryDto>>> GetTestDaySummariesByDairyAsync(ulong dairyId,
            [Query] TestDaySummaryByDairyQueryDto queryDto);

        /// <summary>
        /// Get a raw list of test days summaries by pen.
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="penId"></param>
        /// <param name="queryDto"></param>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/zones/pens/{penId}/testdays")]
        Task<RestResult<QueryResultDto<TestDaySummaryDto>>> GetTestDaySummariesByPenAsync(ulong dairyId,
            ulong penId, [Query] TestDaySummaryQueryDto queryDto);

        /// <summary>
        /// Get a raw list of test days summaries by zone.
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <param name="queryDto"></param>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/zones/{zoneId}/testdays")]
        Task<RestResult<QueryResultDto<TestDaySummaryDto>>> GetTestDaySummariesByZoneAsync(ulong dairyId, ulong zoneId,
            [Query] TestDaySummaryQueryDto queryDto);

        /// <summary>
        /// Get a raw list of test days and results from a specific summary id.
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="testDaySummaryId"></param>
        /// <param name="queryDto"></param>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/testdays/{testDaySummaryId}")]
        Task<RestResult<QueryResultDto<CowTestDayDto>>> GetHerdTestDaysAsync(ulong dairyId,
            ulong testDaySummaryId, [Query] PaginationQueryDto queryDto);

        /// <summary>
        /// Get all results from current test days
        /// </summary>
        /// <param name="dairyId"></param>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/cows/testday/results")]
        Task<RestResult<CollectionDto<CowTestDayDto>>> GetCurrentTestDayResultsAsync(ulong dairyId);

        /// <summary>
        /// Update Test Days Results for a specific Dairy
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="testDaysUpdateDto"></param>
        /// <returns></returns>
        [Put("/dairies/{dairyId}/testdays")]
        Task<RestResult<bool>> UpdateTestDaysAsync(ulong dairyId, CollectionDto<TestDayIngestionDto> testDaysUpdateDto);

        /// <summary>
        /// Get the Current Test Day Summaries for all pens
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="queryDto"></param>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/pens/testdays")]
        Task<RestResult<QueryResultDto<TestDaySummaryDto>>> GetPensCurrentTestDaySummariesAsync(ulong dairyId,
            [Query] PaginationQueryDto queryDto);
    }
}
