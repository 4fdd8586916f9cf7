/*
 * Wraps a list of item entry definitions; Items stays null until it is set.
 */
using System.Collections.Generic;

namespace Dranovex.Mobile.Domain.Mapper.CustomDto
{
    public class CalfValueEntryDefinitionCustomDto
    {
        public IList<ItemEntryDefinitionCustomDto> Items { get; set; }
    }
}
