/*
 * Contract for a dairy's ingredient locations: listing, single lookup, lookup by ingredient, and a
 * dry matter percent change. Every method takes the dairy id as its first argument.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IIngredientLocationsClient
    {
        Task<RestResult<CollectionDto<IngredientLocationDto>>> GetAsync(ulong dairyId);

        Task<RestResult<IngredientLocationDto>> GetByIdAsync(
            ulong dairyId,
            ulong ingredientLocationId);

        Task<RestResult<bool>> AdjustDryMatterPercentAsync(
            ulong dairyId,
            ulong ingredientLocationId,
            decimal newDryMatterPercent);

        Task<RestResult<CollectionDto<IngredientLocationDto>>> GetByIngredientAsync(
            ulong dairyId,
            ulong ingredientId);
    }
}
