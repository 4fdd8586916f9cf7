/*
 * Edits recipe instructions through an injected REST client by posting adjustment DTOs, and each
 * result is converted with ToBooleanRestResult. Unlike the other clients in this set, these paths
 * start with feed rather than dairies.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients
{
    public class RecipeInstructionsClient : IRecipeInstructionsClient
    {
        /// <summary>
        /// With this prefix, instruction 9 of dairy 7 is adjusted at
        /// feed/7/recipeInstructions/9/quantityAdjustment.
        /// </summary>
        private const string BaseUri = "feed";
        private readonly IRestClient _restClient;

        public RecipeInstructionsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }
        public async Task<RestResult<bool>> AdjustQuantityAsync(
            ulong dairyId,
            ulong recipeInstructionId,
            decimal newQuantity,
            bool isDryMatter = false)
        {
            // The flag travels in the same body as the quantity, so one endpoint accepts both
            // kinds of amount.
            var recipeInstructionQuantityAdjustmentDto = new RecipeInstructionQuantityAdjustmentDto
            {
               IsDryMatter = isDryMatter,
               Quantity = newQuantity
            };
            RestResult<bool> response = await _restClient.PostAsync<bool>
                ($"{BaseUri}/{dairyId}/recipeInstructions/{recipeInstructionId}/quantityAdjustment",
                 recipeInstructionQuantityAdjustmentDto);
            return response.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> AdjustSequencesAsync(
            ulong dairyId,
            ulong recipeId,
            RecipeInstructionSequenceAdjustmentDto recipeInstructionSequenceAdjustmentDto)
        {
            // The sequence change targets the recipe rather than a single instruction. For recipe
            // 4 of dairy 7 the path is feed/7/recipes/4/recipeInstructions/sequenceAdjustment, and
            // the caller's DTO is posted as given.
            RestResult<bool> response = await _restClient.PostAsync<bool>
                ($"{BaseUri}/{dairyId}/recipes/{recipeId}/recipeInstructions/sequenceAdjustment",
                 recipeInstructionSequenceAdjustmentDto);
            return response.ToBooleanRestResult();
        }
    }
}
