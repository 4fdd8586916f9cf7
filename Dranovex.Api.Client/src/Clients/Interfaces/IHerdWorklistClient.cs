/*
 * Declares the HTTP calls for cow worklists in a dairy, implemented by Refit. The calls read a
 * worklist, its summary, status, animals, pens and changes, and list open and past worklists. They
 * also create changes singly or in a batch, update and delete changes, update metadata, and close
 * or delete a worklist. Every route except the open-list and history routes names the worklist by
 * worklistId.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IHerdWorklistClient
    {
        [Get("/dairies/{dairyId}/cow-worklists/{worklistId}")]
        Task<RestResult<HerdWorklistDto>> GetWorklistAsync(ulong dairyId, ulong worklistId);

        [Get("/dairies/{dairyId}/cow-worklists/{worklistId}/summary")]
        Task<RestResult<HerdWorklistSummaryDto>> GetWorklistSummaryAsync(ulong dairyId, ulong worklistId);

        /// <summary>
        /// pageSize, page and isDone go in the query string. The optional penNumber is not a
        /// placeholder, so it is sent as a query value too.
        /// </summary>
        [Get("/dairies/{dairyId}/cow-worklists/{worklistId}/animals")]
        Task<RestResult<WorklistDetailQueryResultDto>> GetWorklistDetailsAsync(ulong dairyId, ulong worklistId,
            [Query(Format = "")] int pageSize, [Query(Format = "")] int page, [Query(Format = "")] bool isDone,
            ushort? penNumber);

        [Get("/dairies/{dairyId}/cow-worklists/{worklistId}/animals/{dairyCowId}")]
        Task<RestResult<WorklistDetailCowDto>> GetWorklistAnimalAsync(ulong dairyId, ulong worklistId,
            ulong dairyCowId);

        /// <summary>
        /// Fetches one change. GetWorklistChangesAsync lists all changes and asks without deleted
        /// ones unless includeDeleted is set.
        /// </summary>
        [Get("/dairies/{dairyId}/cow-worklists/{worklistId}/changes/{changeId}")]
        Task<RestResult<HerdChangeDto>> GetWorklistChangeAsync(ulong dairyId, ulong worklistId, ulong changeId);

        [Get("/dairies/{dairyId}/cow-worklists/{worklistId}/changes")]
        Task<RestResult<CollectionDto<HerdChangeDto>>> GetWorklistChangesAsync(ulong dairyId, ulong worklistId,
            [Query(Format = "")] bool includeDeleted = false);

        [Get("/dairies/{dairyId}/cow-worklists/{worklistId}/status")]
        Task<RestResult<HerdWorklistStatusDto>> GetWorklistStatusAsync(ulong dairyId, ulong worklistId);

        [Get("/dairies/{dairyId}/cow-worklists")]
        Task<RestResult<CollectionDto<HerdOpenListsDto>>> GetAllOpenWorklistsAsync(ulong dairyId);

        [Delete("/dairies/{dairyId}/cow-worklists/{worklistId}/user")]
        Task<RestResult<bool>> CloseUserOpenWorklistAsync(ulong dairyId, ulong worklistId);

        /// <summary>
        /// Closes the worklist for everyone, unlike CloseUserOpenWorklistAsync, which closes it for
        /// the calling user.
        /// </summary>
        [Patch("/dairies/{dairyId}/cow-worklists/{worklistId}/close")]
        Task<RestResult<bool>> CloseOpenWorklistAsync(ulong dairyId, ulong worklistId);

        /// <summary>
        /// queryDto is optional and defaults to null.
        /// </summary>
        [Get("/dairies/{dairyId}/cow-worklists/history")]
        Task<RestResult<QueryResultDto<HistoricalHerdWorklistDto>>> GetHistoricalWorklistsAsync(ulong dairyId,
            HistoricalHerdWorklistQueryDto queryDto = null);

        /// <summary>
        /// Posts one change. The batch form below posts a list to changes/batch and returns a
        /// WorklistChangeResultsDto instead of a single change.
        /// </summary>
        [Post("/dairies/{dairyId}/cow-worklists/{worklistId}/changes")]
        Task<RestResult<HerdChangeDto>> CreateChangeAsync(ulong dairyId, ulong worklistId,
            HerdChangeUpsertDto herdChangeDto);

        [Post("/dairies/{dairyId}/cow-worklists/{worklistId}/changes/batch")]
        Task<RestResult<WorklistChangeResultsDto>> CreateChangesAsync(ulong dairyId, ulong worklistId,
            List<HerdChangeUpsertDto> herdChangeDtos);

        [Delete("/dairies/{dairyId}/cow-worklists/{worklistId}/changes/{changeId}")]
        Task<RestResult<bool>> DeleteWorklistChangeAsync(ulong dairyId, ulong worklistId, ulong changeId);

        /// <summary>
        /// Updates a change addressed by worklist and change id. This PATCH sends a
        /// HerdChangeUpdateDto, a different type from the HerdChangeUpsertDto used when creating.
        /// </summary>
        [Patch("/dairies/{dairyId}/cow-worklists/{worklistId}/changes/{changeId}")]
        Task<RestResult<bool>> UpdateWorklistChangeAsync(ulong dairyId, ulong worklistId, ulong changeId,
            HerdChangeUpdateDto herdChangeDto);

        /// <summary>
        /// Metadata is sent with PUT, where change updates use PATCH.
        /// </summary>
        [Put("/dairies/{dairyId}/cow-worklists/{worklistId}/metadata")]
        Task<RestResult<bool>> UpdateWorklistMetadataAsync(ulong dairyId, ulong worklistId,
            HerdWorklistMetadataDto herdWorklistMetadataDto);

        /// <summary>
        /// Deletes the worklist itself, as opposed to closing it with either close call.
        /// </summary>
        [Delete("/dairies/{dairyId}/cow-worklists/{worklistId}")]
        Task<RestResult<bool>> DeleteWorklistAsync(ulong dairyId, ulong worklistId);

        /// <summary>
        /// QueryDto is flattened into the query string.
        /// </summary>
        [Get("/dairies/{dairyId}/cow-worklists/{worklistId}/pens")]
        Task<RestResult<CollectionDto<PenDto>>> GetWorklistPensAsync(ulong dairyId, ulong worklistId,
            [Query(Format = "")] QueryDto queryDto);
    }
}
