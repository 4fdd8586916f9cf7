/*
 * Refit contract for a dairy's scheduled activities: query them, update, execute or delete one by
 * id, and schedule a new vaccinate, bred or task activity for a single cow. The update call
 * carries activity data as an untyped JObject. Each cow-scheduling call uses the same generic
 * upsert wrapper, closed over that event's own data type.
 */
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd.DataEntry;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairyScheduledActivitiesClient
    {
        /// <summary>
        /// queryDto is neither a route placeholder nor the body, so Refit flattens its properties
        /// into query-string pairs.
        /// </summary>
        [Get("/dairies/{dairyId}/scheduledActivities")]
        Task<RestResult<CollectionDto<ScheduledActivityDto>>> GetHerdScheduledActivitiesAsync(ulong dairyId, [Query(CollectionFormat.Multi)] ScheduledActivityQueryDto queryDto);

        [Put("/dairies/{dairyId}/scheduledActivities/{scheduledActivityId}")]
        Task<RestResult<ScheduledActivityDto>> UpdateScheduledActivityAsync(ulong dairyId, ulong scheduledActivityId, [Body] ScheduledActvityUpsertDto<JObject> scheduledActvityUpsertDto);

        /// <summary>
        /// Execution is a POST to a sub-resource of the activity, with an execution-context body,
        /// and returns the activity DTO.
        /// </summary>
        [Post("/dairies/{dairyId}/scheduledActivities/{scheduledActivityId}/execute")]
        Task<RestResult<ScheduledActivityDto>> ExecuteScheduledActivityAsync(ulong dairyId, ulong scheduledActivityId, [Body] ScheduledActivityExecutionContextDto executionContextDto);

        [Delete("/dairies/{dairyId}/scheduledActivities/{scheduledActivityId}")]
        Task<RestResult<bool>> DeleteScheduledActivityAsync(ulong dairyId, ulong scheduledActivityId);

        /// <summary>
        /// These three routes hang off the cow rather than the scheduledActivities collection. They
        /// differ only in the path word and the type argument of the upsert body.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/vaccinate/scheduled")]
        Task<RestResult<ScheduledActivityDto>> ScheduleVaccinateEventAsync(ulong dairyId, ulong dairyCowId, [Body] ScheduledActvityUpsertDto<VaccEventDataDto> scheduledVaccEventDto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/bred/scheduled")]
        Task<RestResult<ScheduledActivityDto>> ScheduleBredEventAsync(ulong dairyId, ulong dairyCowId, [Body] ScheduledActvityUpsertDto<BredEventDataDto> scheduledBredEventDto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/task/scheduled")]
        Task<RestResult<ScheduledActivityDto>> ScheduleTaskEventAsync(ulong dairyId, ulong dairyCowId, [Body] ScheduledActvityUpsertDto<TaskEventDataDto> scheduleTaskEventDto);
    }
}
