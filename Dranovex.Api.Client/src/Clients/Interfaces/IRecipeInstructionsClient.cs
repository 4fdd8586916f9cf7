/*
 * Contract for editing recipe instructions: the quantity of one instruction, or the order of a
 * recipe's instructions passed as a DTO.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IRecipeInstructionsClient
    {
        /// <summary>
        /// isDryMatter is false when omitted.
        /// </summary>
        Task<RestResult<bool>> AdjustQuantityAsync(
            ulong dairyId,
            ulong recipeInstructionId,
            decimal newQuantity,
            bool isDryMatter = false);

        Task<RestResult<bool>> AdjustSequencesAsync(
           ulong dairyId,
           ulong recipeId,
           RecipeInstructionSequenceAdjustmentDto recipeInstructionSequenceAdjustmentDto);
    }
}
