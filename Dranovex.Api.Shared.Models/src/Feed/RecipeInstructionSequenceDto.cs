/*
 * Pairs a recipe instruction Id with a sequence, which validation requires to be at least 1.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class RecipeInstructionSequenceDto
    {
        public ulong RecipeInstructionId { get; set; }
        [Range(1d, double.MaxValue)]
        public int Sequence { get; set; }
    }
}
