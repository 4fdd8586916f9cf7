/*
 * Plain settable data describing a calf item entry, with its constraints held in a separate
 * ItemConstraintsCustomDto; it has no logic.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.Mapper.CustomDto
{
    public class CalfItemEntryDefinitionCustomDto
    {
        public string ItemName { get; set; }
        public int ItemNumber { get; set; }
        public ItemValueType ValueType { get; set; }
        public ItemEntryType EntryType { get; set; }
        public ItemConstraintsCustomDto Constraints { get; set; }
    }
}
