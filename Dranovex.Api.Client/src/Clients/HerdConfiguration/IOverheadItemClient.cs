using Refit;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    /// <summary>
    /// Provides methods to interact with Overhead configuration endpoints.
    /// </summary>
    [Headers("Content-Type: application/json", "Accept: application/json")]
    public interface IOverheadItemClient
    {
        /// <summary>
        /// Retrieves overhead items associated with a specific dairy.
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy.</param>
        /// <returns>Returns a collection of overhead items.</returns>
        [Get("/dairies/{dairyId}/configuration/overhead")]
        Task<RestResult<OverheadItemsDto>> GetOverheadItemsAsync(ulong dairyId);

        /// <summary>
        /// Updates a specific overhead item for a given dairy.
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy.</param>
        /// <param name="overheadItemNumber">Number of the overhead item.</param>
        /// <param name="overheadItem">The updated overhead item details.</param>
        /// <returns>Indicates if the update operation was successful.</returns>
        [Put("/dairies/{dairyId}/configuration/overhead/{overheadItemNumber}")]
        Task<RestResult<bool>> UpsertOverheadItemAsync(ulong dairyId, OverheadItemNumber overheadItemNumber, OverheadItemUpdateDto overheadItem);
    }
}
