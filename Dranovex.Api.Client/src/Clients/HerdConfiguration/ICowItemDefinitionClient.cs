using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    /// <summary>
    /// Defines methods to interact with the CowItemDefinition API endpoints.
    /// </summary>
    [Headers("Content-Type: application/json", "Accept: application/json")]
    public interface ICowItemDefinitionClient
    {
        /// <summary>
        /// Retrieves cow item configurations based on the provided parameters.
        /// </summary>
        [Get("/dairies/{dairyId}/configuration/cowitems")]
        Task<RestResult<IList<CowItemDefinitionDto>>> GetCowItemsConfigAsync(ulong dairyId, [Query(CollectionFormat.Multi)] int[] ids, int page, int pageSize, string find);

        /// <summary>
        /// Creates a new cow item definition asynchronously.
        /// </summary>
        [Post("/dairies/{dairyId}/configuration/cowitems")]
        Task<RestResult<CowItemDefinitionDto>> InsertCowItemDefinitionAsync(ulong dairyId, CowItemDefinitionUpdateDto cowItemDefinition);

        /// <summary>
        /// Updates a specific cow item definition asynchronously.
        /// </summary>
        [Put("/dairies/{dairyId}/configuration/cowitems/{itemNumber}")]
        Task<RestResult<bool>> UpdateCowItemDefinitionAsync(ulong dairyId, int itemNumber, CowItemDefinitionUpdateDto itemDefinition);

        /// <summary>
        /// Deletes a specific cow item definition asynchronously.
        /// </summary>
        [Delete("/dairies/{dairyId}/configuration/cowitems/{itemNumber}")]
        Task<RestResult<bool>> DeleteCowItemDefinitionAsync(ulong dairyId, int itemNumber);
    }
}
