using Refit;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    /// <summary>
    /// Defines methods to interact with the Cow Item Card endpoints.
    /// </summary>
    [Headers("Content-Type: application/json", "Accept: application/json")]
    public interface ICowItemCardClient
    {
        /// <summary>
        /// Creates a Cow Item Card
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy</param>
        /// <param name="cowItemCardDto">Cow Item Card to be created</param>
        /// <returns>Created Cow Item Card</returns>
        [Post("/dairies/{dairyId}/configuration/cowitemcards")]
        Task<RestResult<CowItemCardDto>> CreateCowItemCardAsync(ulong dairyId, CowItemCardDto cowItemCardDto);

        /// <summary>
        /// Updates a Cow Item Card
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy</param>
        /// <param name="cowItemCardDto">Cow Item Card to be updated with id specified</param>
        [Put("/dairies/{dairyId}/configuration/cowitemcards")]
        Task<RestResult<bool>> UpdateCowItemCardAsync(ulong dairyId, CowItemCardDto cowItemCardDto);

        /// <summary>
        /// Deletes a Cow Item Card Id
        /// </summary>
        /// <param name="dairyId">The unique identifier for the dairy</param>
        /// <param name="cowItemCardId">Cow Item Card Id to be deleted</param>
        [Delete("/dairies/{dairyId}/configuration/cowitemcards/{cowItemCardId}")]
        Task<RestResult<bool>> DeleteCowItemCardAsync(ulong dairyId, ulong cowItemCardId);
    }
}
