/*
 * Holds only the list of item entry definitions for a calf entry.
 */
using Dranovex.Api.Shared.Extensions;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CalfEntryDefinitionDto
    {
        public IList<ItemEntryDefinitionDto> Items { get; set; }
    }
}
