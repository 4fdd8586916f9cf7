/*
 * Declares the asynchronous operations that run herd statements for a dairy and read what they
 * produced: executing and storing a statement, reading a stored result or rendering it as a report
 * in a chosen format, and reading the command activity log with the users who appear in it. Stored
 * results are addressed by a resultKey string. Every call returns a Task wrapping a RestResult.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairyCommandClient
    {
        /// <summary>
        /// Returns a collection of identities for the stored results, not the results themselves.
        /// </summary>
        Task<RestResult<CollectionDto<CommandResultIdentityDto>>> ExecuteAndStoreStatement(ulong dairyId,
            HerdStatementDto herdStatementDto);

        /// <summary>
        /// The format is a free string, and the report comes back as raw bytes.
        /// </summary>
        Task<RestResult<byte[]>> GenerateReportFromCache(ulong dairyId, string resultKey, string reportFormat, CommandReportConfigurationDto commandReportConfigurationDto);

        Task<RestResult<ListCommandResultDto>> GetCommandResultAsync(ulong dairyId, string resultKey);

        Task<RestResult<QueryResultDto<CommandActivityLogDto>>> GetCommandActivityLogsAsync(ulong dairyId, CommandActivityLogQueryDto queryDto);
        /// <summary>
        /// Returns minimal identities of the users who appear in the dairy's command activity logs.
        /// </summary>
        Task<RestResult<CollectionDto<MinimalUserIdentityDto>>> GetCommandActivityLogUsersAsync(ulong dairyId);
    }
}
