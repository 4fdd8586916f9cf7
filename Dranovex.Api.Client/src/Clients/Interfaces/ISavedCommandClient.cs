/*
 * Contract for a dairy's saved commands: create, update, delete, paged listing, lookup by
 * statement text, and marking a report command definition as a favorite or removing that mark. No
 * routes are declared here, so an implementing class decides how each call reaches the server.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface ISavedCommandClient
    {
        Task<RestResult<SavedCommandDto>> CreateSavedCommandAsync(ulong dairyId, SavedCommandUpsertDto savedCommandDto);
        Task<RestResult<SavedCommandDto>> UpdateSavedCommandAsync(ulong dairyId, ulong savedCommandId, SavedCommandUpsertDto savedCommandDto);
        Task<RestResult<bool>> DeleteSavedCommandAsync(ulong dairyId, ulong savedCommandId);
        Task<RestResult<PaginatedResult<SavedCommandDto>>> GetSavedCommandListAsync(ulong dairyId, SavedCommandQueryDto savedCommandQueryDto);
        Task<RestResult<SavedCommandDto>> GetSavedCommandByStatementAsync(ulong dairyId, string statement);
        /// <summary>
        /// Favoriting takes the report command definition id plus a SavedCommandDto and returns a
        /// saved command, while unfavoriting needs only the id.
        /// </summary>
        Task<RestResult<SavedCommandDto>> FavoriteReportCommandAsync(ulong dairyId, ulong reportCommandDefinitionId, SavedCommandDto savedCommandDto);
        Task<RestResult<bool>> UnfavoriteReportCommandAsync(ulong dairyId, ulong reportCommandDefinitionId);
    }
}
