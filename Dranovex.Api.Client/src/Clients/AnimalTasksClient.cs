/*
 * Calls the animal task and protocol endpoints of a dairy through an injected IRestClient. It
 * creates, updates, completes, deletes and lists tasks, cancels protocol plans and fetches
 * summaries. Most methods build a route under "dairies/{dairyId}" and return the rest client's
 * typed result unchanged; the delete and cancel calls reduce theirs to a boolean result.
 * GetWorkSummaryAsync has its own control flow: it makes two requests in sequence and merges them
 * into a HerdOpenListsDto.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients
{
    public class AnimalTasksClient : IAnimalTasksClient
    {
        private readonly IRestClient _restClient;

        #region constructors

        public AnimalTasksClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Root segment for every route in this class; for example, dairyId 3 and taskId 9 give
        /// "dairies/3/tasks/9".
        /// </summary>
        private const string BaseUri = "dairies";

        public async Task<RestResult<AnimalTaskDto>> UpdateAsync(ulong dairyId, ulong taskId, AnimalTaskUpdateDto animalTaskUpdateDto) =>
            await _restClient.PutAsync<AnimalTaskDto>(
                $"{BaseUri}/{dairyId}/tasks/{taskId}", animalTaskUpdateDto);

        /// <summary>
        /// The list of task ids is the POST body, and the reply is read as a collection of tasks.
        /// </summary>
        public async Task<RestResult<CollectionDto<AnimalTaskDto>>> CompleteTasksAsync(ulong dairyId, List<ulong> tasksIds) =>
            await _restClient.PostAsync<CollectionDto<AnimalTaskDto>>(
                $"{BaseUri}/{dairyId}/tasks/complete", tasksIds);

        public async Task<RestResult<CollectionDto<AnimalTaskDto>>> GetByAnimalAsync(ulong dairyId, ulong dairyCowId, AnimalTaskQueryDto queryDto) =>
            await _restClient.GetAsync<CollectionDto<AnimalTaskDto>>(
                $"{BaseUri}/{dairyId}/animals/{dairyCowId}/tasks?{queryDto.AsQueryString()}",
                null);

        /// <summary>
        /// The filter and the sorting go into one query string joined by "&amp;". A null sortingDto
        /// contributes an empty string, which leaves only the filter parameters followed by a
        /// trailing "&amp;".
        /// </summary>
        public async Task<RestResult<AnimalTaskQueryResultWithCountsDto>> GetTodaysTasksAsync(ulong dairyId, AnimalTaskQueryDto statusQueryDto,
            SortingDto<AnimalTaskSort> sortingDto) =>
            await _restClient.GetAsync<AnimalTaskQueryResultWithCountsDto>(
                $"{BaseUri}/{dairyId}/protocols/tasks/today?{statusQueryDto.AsQueryString()}&{sortingDto?.AsQueryString() ?? string.Empty}");

        public async Task<RestResult<AnimalTaskQueryResultDto>> GetUpcomingTasksAsync(ulong dairyId, AnimalTaskQueryDto statusQueryDto,
            SortingDto<AnimalTaskSort> sortingDto) =>
            await _restClient.GetAsync<AnimalTaskQueryResultDto>(
                $"{BaseUri}/{dairyId}/protocols/tasks/upcoming?{statusQueryDto.AsQueryString()}&{sortingDto?.AsQueryString() ?? string.Empty}");

        /// <summary>
        /// Requests the compliance summary first and the open worklists second; the worklists are
        /// only fetched once the summary has succeeded.
        /// </summary>
        public async Task<RestResult<HerdOpenListsDto>> GetWorkSummaryAsync(ulong dairyId)
        {
            var tasksUrl = $"{BaseUri}/{dairyId}/compliance/summary";
            var worklistUrl = $"{BaseUri}/{dairyId}/worklists/open/all";

            var tasksResult = await _restClient.GetAsync<HerdOpenTasksDto>(tasksUrl);

            // A failed summary request ends the method here, and that response's status code and
            // error are carried over into the combined result type.
            if (!tasksResult.IsSuccessResult)
            {
                return new RestResult<HerdOpenListsDto>(
                    tasksResult.HttpStatusCode,
                    tasksResult.ErrorValue);
            }

            var tasks = tasksResult.SuccessValue;

            // Starts empty so that a worklist reply of 404 still yields a result, one with no
            // items.
            var worklistItems = new List<HerdOpenWorklistDto>();

            var worklistResult = await _restClient.GetAsync<CollectionDto<HerdOpenWorklistDto>>(worklistUrl);

            // On success the items are copied into a new list. A 404 falls through with the empty
            // list, and any other failure is returned with its status and error.
            if (worklistResult.IsSuccessResult)
            {
                worklistItems = worklistResult.SuccessValue.Items.ToList();
            }
            else if (worklistResult.HttpStatusCode != System.Net.HttpStatusCode.NotFound)
            {
                return new RestResult<HerdOpenListsDto>(
                    worklistResult.HttpStatusCode,
                    worklistResult.ErrorValue);
            }

            // When control reaches this line, the summary has succeeded and the worklist reply has
            // either succeeded or been a 404.
            var result = new HerdOpenListsDto()
            {
                Items = worklistItems,
                Tasks = tasks
            };

            // The combined result is always reported as 200 OK, even when the worklist request
            // returned 404.
            return new RestResult<HerdOpenListsDto>(System.Net.HttpStatusCode.OK, result);
        }

        public async Task<RestResult<bool>> DeleteAsync(ulong dairyId, ulong protocolPlanId, ulong taskId) =>
            (await _restClient.DeleteAsync<bool>(
                $"{BaseUri}/{dairyId}/protocols/{protocolPlanId}/tasks/{taskId}")).ToBooleanRestResult();

        /// <summary>
        /// The plan id appears in the route and is also sent as the PUT body.
        /// </summary>
        public async Task<RestResult<bool>> CancelAsync(ulong dairyId, ulong protocolPlanId) =>
            (await _restClient.PutAsync<bool>(
                $"{BaseUri}/{dairyId}/protocols/{protocolPlanId}/cancel", protocolPlanId)).ToBooleanRestResult();


        public async Task<RestResult<CollectionDto<AnimalTaskDto>>> GetByProtocolDefinitionAsync(ulong dairyId, ushort protocolNumber,
            System.DateTimeOffset eventDate)
        {
            // The event date and protocol number are appended to the route by the options DTO's
            // AsQueryString.
            var url =
                $"{BaseUri}/{dairyId}/config/protocols/tasks{new ProtocolDefinitionOptionsDto { EventDate = eventDate, ProtocolNumber = protocolNumber }.AsQueryString()}";
            return await _restClient.GetAsync<CollectionDto<AnimalTaskDto>>(url);
        }

        public async Task<RestResult<AnimalTaskDto>> CreateAsync(ulong dairyId, AnimalTaskCreateDto animalTaskDto) =>
            await _restClient.PostAsync<AnimalTaskDto>(
                $"{BaseUri}/{dairyId}/tasks", animalTaskDto);

        /// <summary>
        /// A null protocolNumber interpolates as an empty string, producing "protocolNumber=" with
        /// no value.
        /// </summary>
        public async Task<RestResult<DailyTaskBreakdownSummaryDto>> GetTodaysAnimalTaskBreakdownSummaryAsync(ulong dairyId, ushort? protocolNumber) =>
            await _restClient.GetAsync<DailyTaskBreakdownSummaryDto>(
                $"{BaseUri}/{dairyId}/compliance/breakdown?protocolNumber={protocolNumber}");

        #endregion methods
    }
}
