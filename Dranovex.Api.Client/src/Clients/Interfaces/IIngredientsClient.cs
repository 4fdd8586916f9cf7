/*
 * Contract for reading a dairy's ingredients, either as a paged query with optional filters or as
 * one ingredient by id.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IIngredientsClient
    {
        /// <summary>
        /// Callers must pass page and pageSize, and each filter is null when omitted.
        /// </summary>
        Task<RestResult<QueryResultDto<IngredientDto>>> GetAsync(
            ulong dairyId,
            int page,
            int pageSize,
            string ingredientTypes = null,
            string locationNames = null,
            bool? isInRecipe = null,
            bool? isTrackingInventory = null);

        Task<RestResult<IngredientDto>> GetByIdAsync(
            ulong dairyId,
            ulong ingredientId);
    }
}
