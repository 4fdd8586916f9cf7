/*
 * Groups herd changes under a worklist identifier, which may be null.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System.Collections.Generic;

    public class HerdChangeSetDto
    {
        public ulong? WorklistId { get; set; }

        public IList<HerdChangeSetChangeDto> Changes { get; set; }
    }
}
