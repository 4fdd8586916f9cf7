namespace Dranovex.Api.Client.Clients
{
    using Dranovex.Api.Shared.Models.Ops;
    using System.Threading.Tasks;
    using Dranovex.Api.Client.RestClient;
    using Dranovex.Api.Client.Result;
    using Dranovex.Api.Shared.Models;

    using Dranovex.Api.Shared.Models.Herd.DataEntry;
    using Dranovex.Api.Client.Clients.Interfaces;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Wraps the scheduled-activity endpoints under dairies/{dairyId}/scheduledActivities. Each
    /// method builds one path and sends one request through the shared rest client, with no
    /// validation or retry here.
    /// </summary>
    public class DairyScheduledActivitiesClient : IDairyScheduledActivitiesClient
    {
        /// <summary>
        /// The base API URI
        /// </summary>
        private const string BaseUri = "dairies";
        /// <summary>
        /// This is the transport supplied through the constructor. The class keeps it for its whole
        /// lifetime and never disposes it.
        /// </summary>
        private readonly IRestClient _restClient;

        public DairyScheduledActivitiesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Deletes the scheduled activity asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="scheduledActivityId">The scheduled activity identifier.</param>
        /// <returns></returns>
        public async Task<RestResult<bool>> DeleteScheduledActivityAsync(ulong dairyId, ulong scheduledActivityId)
        {
            // The response body is read as a string only so it can be collapsed by
            // ToBooleanRestResult. Callers therefore get a success flag, not the response content.
            return (await _restClient.DeleteAsync<string>($"{BaseUri}/{dairyId}/scheduledActivities/{scheduledActivityId}")).ToBooleanRestResult();
        }

        /// <summary>
        /// Gets the scheduled activities asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="queryDto">The query dto.</param>
        /// <returns></returns>
        public async Task<RestResult<CollectionDto<ScheduledActivityDto>>> GetHerdScheduledActivitiesAsync(ulong dairyId, ScheduledActivityQueryDto queryDto)
        {
            // queryDto is dereferenced to build the query string, so passing null throws before
            // any request is sent. The "herd" segment limits the listing to herd activities.
            return await _restClient.GetAsync<CollectionDto<ScheduledActivityDto>>($"{BaseUri}/{dairyId}/scheduledActivities/herd?{queryDto.AsQueryString()}");
        }

        /// <summary>
        /// Schedules the vaccinate event asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="dairyCowId">The dairy cow identifier.</param>
        /// <param name="scheduledVaccEventDto">The scheduled vacc event dto.</param>
        /// <returns></returns>
        public async Task<RestResult<ScheduledActivityDto>> ScheduleVaccinateEventAsync(
            ulong dairyId, ulong dairyCowId, ScheduledActvityUpsertDto<VaccEventDataDto> scheduledVaccEventDto)
        {
            // The cow is identified by the path, not by the body. The payload carries the schedule
            // and the vaccination data.
            return await _restClient.PostAsync<ScheduledActivityDto>($"{BaseUri}/{dairyId}/scheduledActivities/herd/cows/{dairyCowId}/vaccinate", scheduledVaccEventDto);
        }

        /// <summary>
        /// Schedules the bred event asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="dairyCowId">The dairy cow identifier.</param>
        /// <param name="scheduledBredEventDto">The scheduled bred event dto.</param>
        /// <returns></returns>
        public async Task<RestResult<ScheduledActivityDto>> ScheduleBredEventAsync(
             ulong dairyId, ulong dairyCowId, ScheduledActvityUpsertDto<BredEventDataDto> scheduledBredEventDto)
        {
            // This uses the same route shape as the vaccinate call and differs only in the final
            // "bred" segment and the event data type.
            return await _restClient.PostAsync<ScheduledActivityDto>($"{BaseUri}/{dairyId}/scheduledActivities/herd/cows/{dairyCowId}/bred", scheduledBredEventDto);
        }

        /// <summary>
        /// Schedules the task event asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="dairyCowId">The dairy cow identifier.</param>
        /// <param name="scheduledTaskEventDto">The scheduled task event dto.</param>
        /// <returns></returns>
        public async Task<RestResult<ScheduledActivityDto>> ScheduleTaskEventAsync(
             ulong dairyId, ulong dairyCowId, ScheduledActvityUpsertDto<TaskEventDataDto> scheduledTaskEventDto)
        {
            // This uses the same route shape again with the "task" segment. The payload type must
            // match the segment, because the path alone selects the event kind.
            return await _restClient.PostAsync<ScheduledActivityDto>($"{BaseUri}/{dairyId}/scheduledActivities/herd/cows/{dairyCowId}/task", scheduledTaskEventDto);
        }

        /// <summary>
        /// Updates the scheduled activity asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="scheduledActivityId">The scheduled activity identifier.</param>
        /// <param name="scheduledActvityUpsertDto">The scheduled actvity upsert dto.</param>
        /// <returns></returns>
        public async Task<RestResult<ScheduledActivityDto>> UpdateScheduledActivityAsync(
            ulong dairyId, ulong scheduledActivityId, ScheduledActvityUpsertDto<JObject> scheduledActvityUpsertDto)
        {
            // The payload data is a JObject so that one update endpoint can accept any event
            // type's data. No cow id is needed because the activity id already identifies the
            // activity.
            return await _restClient.PutAsync<ScheduledActivityDto>($"{BaseUri}/{dairyId}/scheduledActivities/{scheduledActivityId}", scheduledActvityUpsertDto);
        }

        /// <summary>
        /// Executes the scheduled activity asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="scheduledActivityId">The scheduled activity identifier.</param>
        /// <param name="executionContextDto">The execution context dto.</param>
        /// <returns></returns>
        public async Task<RestResult<ScheduledActivityDto>> ExecuteScheduledActivityAsync(
            ulong dairyId, ulong scheduledActivityId, ScheduledActivityExecutionContextDto executionContextDto)
        {
            // Execution is a POST to the "execute" sub-resource. The returned DTO is the activity
            // as the server reports it after the execution request.
            return await _restClient.PostAsync<ScheduledActivityDto>($"{BaseUri}/{dairyId}/scheduledActivities/{scheduledActivityId}/execute", executionContextDto);
        }
    }
}
