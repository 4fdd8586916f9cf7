/*
 * Carries a new recipe instruction quantity, with IsDryMatter giving its basis.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class RecipeInstructionQuantityAdjustmentDto
    {
        /// <summary>
        /// The lower bound 0.0001 means zero or negative input fails validation.
        /// </summary>
        [Range(0.0001, double.MaxValue, ErrorMessage = "Quantity must be greater than zero")]
        public decimal Quantity { get; set; }

        public bool IsDryMatter { get; set; }
    }
}
