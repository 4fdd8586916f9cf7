/*
 * Pairs a group Index with the ids of the cows in that group.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowsGroupDto
    {
        public int Index { get; set; }
        public IList<ulong> DairyCowIds { get; set; }
    }
}
