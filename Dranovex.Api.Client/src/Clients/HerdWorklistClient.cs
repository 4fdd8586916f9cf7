/*
 * Wraps a REST service's per-dairy worklist endpoints. Each method builds a path under
 * dairies/{dairyId}/worklists, passes it and any body to the injected IRestClient, and returns the
 * RestResult it gets back. Only that client is kept as state, so calls may come in any order and
 * each one makes a single request. Reads use GET, closing lists and updating use PUT, new changes
 * use POST and removals use DELETE. The two close methods turn their typed result into a
 * RestResult<bool> with ToBooleanRestResult; the others return the client's result unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients
{
    public class HerdWorklistClient : IHerdWorklistClient
    {
        /// <summary>
        /// Every path in this class starts with this segment, with the dairy id right after it, so
        /// worklists are always addressed within one dairy.
        /// </summary>
        private const string BaseUri = "dairies";
        
        private readonly IRestClient _restClient;

        public HerdWorklistClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// For dairyId 7 and worklistId 42 the request is GET dairies/7/worklists/42. The summary
        /// and status calls add one more segment to this same path.
        /// </summary>
        public async Task<RestResult<HerdWorklistDto>> GetWorklistAsync(ulong dairyId, ulong worklistId)
        {
            var herdWorklist = await _restClient.GetAsync<HerdWorklistDto>($"{BaseUri}/{dairyId}/worklists/{worklistId}");

            return herdWorklist;
        }

        public async Task<RestResult<HerdWorklistSummaryDto>> GetWorklistSummaryAsync(ulong dairyId, ulong worklistId)
        {
            var herdWorklistSummary = await _restClient.GetAsync<HerdWorklistSummaryDto>($"{BaseUri}/{dairyId}/worklists/{worklistId}/summary");

            return herdWorklistSummary;
        }

        /// <summary>
        /// Paging, done-state and the optional pen filter are packed into a
        /// HerdWorklistDetailsQueryDto so that AsQueryString produces the query text. Page and
        /// pageSize are passed through as given, with no range check here.
        /// </summary>
        public async Task<RestResult<WorklistDetailQueryResultDto>> GetWorklistDetailsAsync(ulong dairyId, ulong worklistId, int pageSize, int page, bool isDone, ushort? penNumber)
        {
            var queryDto = new HerdWorklistDetailsQueryDto
            {
                PageSize = pageSize,
                Page = page,
                IsDone = isDone,
                PenNumber = penNumber
            };

            var queryString = queryDto.AsQueryString();
            var uri = $"{BaseUri}/{dairyId}/worklists/{worklistId}/details?{queryString}";
            var herdWorklistDetails = await _restClient.GetAsync<WorklistDetailQueryResultDto>(uri);

            return herdWorklistDetails;
        }

        /// <summary>
        /// Addresses one cow in the list through the singular 'animal' segment, e.g.
        /// dairies/7/worklists/42/animal/1001.
        /// </summary>
        public async Task<RestResult<WorklistDetailCowDto>> GetWorklistAnimalAsync(ulong dairyId, ulong worklistId, ulong dairyCowId)
        {
            var uri = $"{BaseUri}/{dairyId}/worklists/{worklistId}/animal/{dairyCowId}";
            var worklistAnimal = await _restClient.GetAsync<WorklistDetailCowDto>(uri);

            return worklistAnimal;
        }

        public async Task<RestResult<HerdChangeDto>> GetWorklistChangeAsync(ulong dairyId, ulong worklistId, ulong changeId)
        {
            var uri = $"{BaseUri}/{dairyId}/worklists/{worklistId}/changes/{changeId}";
            var worklistChange = await _restClient.GetAsync<HerdChangeDto>(uri);

            return worklistChange;
        }

        /// <summary>
        /// Queued changes come from the 'queued' segment, not 'changes'. The bool is interpolated
        /// as its .NET text, so the default gives ?includeDeleted=False and true gives
        /// ?includeDeleted=True.
        /// </summary>
        public async Task<RestResult<CollectionDto<HerdChangeDto>>> GetWorklistChangesAsync(ulong dairyId, ulong worklistId, bool includeDeleted = false)
        {
            var uri = $"{BaseUri}/{dairyId}/worklists/{worklistId}/queued?includeDeleted={includeDeleted}";
            var worklistChange = await _restClient.GetAsync<CollectionDto<HerdChangeDto>>(uri);

            return worklistChange;
        }

        public async Task<RestResult<HerdWorklistStatusDto>> GetWorklistStatusAsync(ulong dairyId, ulong worklistId)
        {
            var herdWorklistStatus = await _restClient.GetAsync<HerdWorklistStatusDto>($"{BaseUri}/{dairyId}/worklists/{worklistId}/status");

            return herdWorklistStatus;
        }

        public async Task<RestResult<CollectionDto<HerdOpenListsDto>>> GetAllOpenWorklistsAsync(ulong dairyId)
        {
            var openWorklists = await _restClient.GetAsync<CollectionDto<HerdOpenListsDto>>($"{BaseUri}/{dairyId}/worklists/open/all");

            return openWorklists;
        }

        /// <summary>
        /// PUT with no body to 'my/changes'; the method below differs only by 'all' in place of
        /// 'my'. The typed bool result goes through ToBooleanRestResult before it is returned.
        /// </summary>
        public async Task<RestResult<bool>> CloseUserOpenWorklistAsync(ulong dairyId, ulong worklistId)
        {
            var openWorklistsResult = await _restClient.PutAsync<bool>($"{BaseUri}/{dairyId}/worklists/{worklistId}/my/changes");

            return openWorklistsResult.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> CloseOpenWorklistAsync(ulong dairyId, ulong worklistId)
        {
            var openWorklistsResult = await _restClient.PutAsync<bool>($"{BaseUri}/{dairyId}/worklists/{worklistId}/all/changes");

            return openWorklistsResult.ToBooleanRestResult();
        }

        public async Task<RestResult<HerdChangeDto>> CreateChangeAsync(ulong dairyId, ulong worklistId, HerdChangeUpsertDto herdChangeDto)
        {
            var herdChange = await _restClient.PostAsync<HerdChangeDto>($"{BaseUri}/{dairyId}/worklists/{worklistId}/changes", herdChangeDto);

            return herdChange;
        }

        /// <summary>
        /// Sends the whole list in one POST to changes/bulk and gets back a single
        /// WorklistChangeResultsDto, rather than one HerdChangeDto per item as CreateChangeAsync
        /// does.
        /// </summary>
        public async Task<RestResult<WorklistChangeResultsDto>> CreateChangesAsync(ulong dairyId, ulong worklistId,
            List<HerdChangeUpsertDto> herdChangeDtos)
        {
            var herdChanges =
                await _restClient.PostAsync<WorklistChangeResultsDto>($"{BaseUri}/{dairyId}/worklists/{worklistId}/changes/bulk",
                    herdChangeDtos);

            return herdChanges;
        }

        public async Task<RestResult<bool>> DeleteWorklistChangeAsync(ulong dairyId, ulong worklistId, ulong changeId)
        {
            var deleteResult = await _restClient.DeleteAsync<bool>($"{BaseUri}/{dairyId}/worklists/{worklistId}/changes/{changeId}");

            return deleteResult;
        }

        /// <summary>
        /// Uses the same path as GetWorklistChangeAsync and DeleteWorklistChangeAsync; only the
        /// verb and the HerdChangeUpdateDto body tell them apart.
        /// </summary>
        public async Task<RestResult<bool>> UpdateWorklistChangeAsync(ulong dairyId, ulong worklistId, ulong changeId, HerdChangeUpdateDto herdChangeDto)
        {
            var herdChange = await _restClient.PutAsync<bool>($"{BaseUri}/{dairyId}/worklists/{worklistId}/changes/{changeId}", herdChangeDto);

            return herdChange;
        }

        /// <summary>
        /// A PUT on the worklist's own path updates its metadata, while DELETE on that same path in
        /// DeleteWorklistAsync removes the list.
        /// </summary>
        public async Task<RestResult<bool>> UpdateWorklistMetadataAsync(ulong dairyId, ulong worklistId, HerdWorklistMetadataDto herdWorklistMetadataDto)
        {
            var herdChange = await _restClient.PutAsync<bool>($"{BaseUri}/{dairyId}/worklists/{worklistId}", herdWorklistMetadataDto);

            return herdChange;
        }

        public async Task<RestResult<bool>> DeleteWorklistAsync(ulong dairyId, ulong worklistId)
        {
            var deleteResult = await _restClient.DeleteAsync<bool>($"{BaseUri}/{dairyId}/worklists/{worklistId}");

            return deleteResult;
        }

        public async Task<RestResult<CollectionDto<PenDto>>> GetWorklistPensAsync(ulong dairyId, ulong worklistId, 
            QueryDto queryDto)
        {
            // There is no null-conditional here, unlike GetHistoricalWorklistsAsync, so a null
            // queryDto reaches AsQueryString directly.
            var queryString = queryDto.AsQueryString();
            var pens =
                await _restClient.GetAsync<CollectionDto<PenDto>>($"{BaseUri}/{dairyId}/worklists/{worklistId}/pens?{queryString}");

            return pens;
        }

        public async Task<RestResult<QueryResultDto<HistoricalHerdWorklistDto>>> GetHistoricalWorklistsAsync(ulong dairyId, 
            HistoricalHerdWorklistQueryDto queryDto = null)
        {
            // With no query, the null-conditional yields null and interpolation writes it as empty
            // text. The request is then dairies/{dairyId}/worklists/history? with a bare trailing
            // '?'.
            var queryString = queryDto?.AsQueryString();
            var historicalWorklists =
                await _restClient.GetAsync<QueryResultDto<HistoricalHerdWorklistDto>>($"{BaseUri}/{dairyId}/worklists/history?{queryString}");

            return historicalWorklists;
        }
    }
}
