/*
 * Refit contract for a dairy's sires: a filtered, sorted query, plus insert, update and delete of
 * single entries. Insert and update both use POST with the same upsert DTO. They differ only in
 * whether the route carries dairySireId.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairySireClient
    {
        /// <summary>
        /// queryDto and sortingDto are both flattened into query-string pairs, with the sort field
        /// typed by DairySireSort.
        /// </summary>
        [Get("/dairies/{dairyId}/dairysires")]
        Task<RestResult<QueryResultDto<DairySireDto>>> GetDairySiresAsync(ulong dairyId, [Query(CollectionFormat.Multi)] QueryDto queryDto, [Query(CollectionFormat.Multi)] SortingDto<DairySireSort> sortingDto);

        [Post("/dairies/{dairyId}/dairysires/{dairySireId}")]
        Task<RestResult<bool>> UpdateDairySireAsync(ulong dairyId, ulong dairySireId, [Body] DairySireUpsertDto upsertDto);

        [Post("/dairies/{dairyId}/dairysires")]
        Task<RestResult<bool>> InsertDairySireAsync(ulong dairyId, [Body] DairySireUpsertDto upsertDto);

        [Delete("/dairies/{dairyId}/dairysires/{dairySireId}")]
        Task<RestResult<bool>> DeleteDairySireAsync(ulong dairyId, ulong dairySireId);
    }
}
