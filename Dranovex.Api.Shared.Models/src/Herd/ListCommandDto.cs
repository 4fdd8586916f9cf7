/*
 * A herd command that also carries the item projections to show in its output.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ListCommandDto : HerdCommandDto
    {
        public virtual IList<ItemProjectionDto> ItemProjections { get; set; }
    }
}
