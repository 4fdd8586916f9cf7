using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// Defines the contract for managing animal tasks within a dairy system.
    /// </summary>
    [Headers("Content-Type: application/json", "Accept: application/json")]
    public interface IAnimalTasksClient
    {
        /// <summary>
        /// Updates a specific animal task for a given dairy.
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy.</param>
        /// <param name="taskId">The unique identifier for the animal task to update.</param>
        /// <param name="animalTaskUpdateDto">The updated animal task details.</param>
        /// <returns>Returns the updated animal task details.</returns>
        [Put("/dairies/{dairyId}/animaltasks/{taskId}")]
        Task<RestResult<AnimalTaskDto>> UpdateAsync(ulong dairyId, ulong taskId, AnimalTaskUpdateDto animalTaskUpdateDto);

        /// <summary>
        /// Completes multiple animal tasks for a given dairy.
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy.</param>
        /// <param name="tasksIds">A list of unique identifiers for the animal tasks to complete.</param>
        /// <returns>Returns the details of the completed animal tasks.</returns>
        [Put("/dairies/{dairyId}/animaltasks:complete")]
        Task<RestResult<CollectionDto<AnimalTaskDto>>> CompleteTasksAsync(ulong dairyId, List<ulong> tasksIds);

        /// <summary>
        /// Gets animal tasks for a specified animal.
        /// </summary>
        /// <param name="dairyId">The dairy to get protocol plans for.</param>
        /// <param name="dairyCowId">The cow to get animal tasks for.</param>
        /// <param name="queryDto">animal task query</param>
        /// <returns>A task status result with animal tasks.</returns>
        [Get("/dairies/{dairyId}/animaltasks")]
        Task<RestResult<CollectionDto<AnimalTaskDto>>> GetByAnimalAsync(ulong dairyId, ulong dairyCowId, [Query(CollectionFormat.Multi)] AnimalTaskQueryDto queryDto);

        /// <summary>
        /// Retrieves the current day's tasks for a specific dairy.
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy.</param>
        /// <param name="statusQueryDto">The animal task query parameters.</param>
        /// <param name="sortingDto">The sorting parameters for the query.</param>
        /// <returns>Returns a collection of today's animal tasks.</returns>
        [Get("/dairies/{dairyId}/animaltasks/today")]
        Task<RestResult<AnimalTaskQueryResultWithCountsDto>> GetTodaysTasksAsync(ulong dairyId, [Query(CollectionFormat.Multi)] AnimalTaskQueryDto statusQueryDto, [Query(CollectionFormat.Multi)] SortingDto<AnimalTaskSort> sortingDto = null);

        /// <summary>
        /// Retrieves upcoming animal tasks for a specific dairy.
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy.</param>
        /// <param name="statusQueryDto">The animal task query parameters.</param>
        /// <param name="sortingDto">The sorting parameters for the query.</param>
        /// <returns>Returns a collection of upcoming animal tasks.</returns>
        [Get("/dairies/{dairyId}/animaltasks/upcoming")]
        Task<RestResult<AnimalTaskQueryResultDto>> GetUpcomingTasksAsync(ulong dairyId, [Query(CollectionFormat.Multi)] AnimalTaskQueryDto statusQueryDto, [Query(CollectionFormat.Multi)] SortingDto<AnimalTaskSort> sortingDto = null);

        /// <summary>
        /// Get the counts of work for today (protocol tasks and herd open lists) to be shown on the dashboard.
        /// </summary>
        /// <param name="dairyId">The dairies to get protocol plans for.</param>
        /// <returns>Returns counts of the total cows with open lists and counts of the total cows with protocol tasks.</returns>
        [Get("/dairies/{dairyId}/animaltasks/worksummary")]
        Task<RestResult<HerdOpenListsDto>> GetWorkSummaryAsync(ulong dairyId);

        /// <summary>
        /// Deletes a specific animal task for a given dairy.
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy.</param>
        /// <param name="protocolPlanId">The unique identifier for the protocol plan.</param>
        /// <param name="taskId">The unique identifier for the animal task to delete.</param>
        /// <returns>Indicates if the deletion operation was successful.</returns>
        [Delete("/dairies/{dairyId}/animaltasks/{protocolPlanId}/{taskId}")]
        Task<RestResult<bool>> DeleteAsync(ulong dairyId, ulong protocolPlanId, ulong taskId);

        /// <summary>
        /// Cancels all tasks associated with a specific protocol plan.
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy.</param>
        /// <param name="protocolPlanId">The unique identifier for the protocol plan.</param>
        /// <returns>Indicates if the cancellation operation was successful.</returns>
        [Delete("/dairies/{dairyId}/animaltasks/{protocolPlanId}")]
        Task<RestResult<bool>> CancelAsync(ulong dairyId, ulong protocolPlanId);

        /// <summary>
        /// Creates a new animal task for a given dairy.
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy.</param>
        /// <param name="animalTaskDto">The animal task details to create.</param>
        /// <returns>Returns the created animal task details.</returns>
        [Post("/dairies/{dairyId}/animaltasks")]
        Task<RestResult<AnimalTaskDto>> CreateAsync(ulong dairyId, AnimalTaskCreateDto animalTaskDto);

        /// <summary>
        /// Retrieves animal tasks associated with a specific protocol definition number of a dairy for a specified date.
        /// </summary>
        /// <param name="dairyId">The dairy to fetch animal tasks from.</param>
        /// <param name="protocolNumber">Protocol Number identifying the protocol.</param>
        /// <param name="eventDate">The date of the animal tasks.</param>
        /// <returns>A collection of animal tasks associated with the specified protocol definition number ad event date.</returns>
        [Get("/dairies/{dairyId}/animaltasks/protocoldefinition/{protocolNumber}")]
        Task<RestResult<CollectionDto<AnimalTaskDto>>> GetByProtocolDefinitionAsync(ulong dairyId, ushort protocolNumber, [Query] System.DateTimeOffset eventDate);

        /// <summary>
        /// Gets a breakdown of counts of today's Animal Tasks by Protocol Number.
        /// </summary>
        /// <param name="dairyId">The dairy to get asset types for.</param>
        /// <param name="protocolNumber">Filters animal tasks based on the optional protocol number if provided.</param>
        /// <returns>Animal Task Breakdown Summary with Minimum and Maximum dates along with animal task counts.</returns>
        [Get("/dairies/{dairyId}/animaltasks/breakdown/today")]
        Task<RestResult<DailyTaskBreakdownSummaryDto>> GetTodaysAnimalTaskBreakdownSummaryAsync(ulong dairyId, [Query(CollectionFormat.Multi)] ushort? protocolNumber);
    }
}
