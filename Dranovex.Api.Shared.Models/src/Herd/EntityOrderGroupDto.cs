/*
 * Wraps a list of EntityOrder items passed as one group.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class EntityOrderGroupDto
    {
        public IList<EntityOrder> Items { get; set; }
    }
}
