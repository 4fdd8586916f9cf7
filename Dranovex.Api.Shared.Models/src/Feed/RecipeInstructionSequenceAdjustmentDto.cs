/*
 * Wraps several instruction Id and sequence pairs sent together in one request.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class RecipeInstructionSequenceAdjustmentDto
    {
        public IList<RecipeInstructionSequenceDto> RecipeInstructionSequences { get; set; }
    }
}
