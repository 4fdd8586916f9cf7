/*
 * Plain data describing one item entry. Its Value is a CalfValueEntryDefinitionCustomDto whose
 * Items are again ItemEntryDefinitionCustomDto objects, so definitions can nest, and walking them
 * ends where Value is null.
 */
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.Mapper.CustomDto
{
    public class ItemEntryDefinitionCustomDto
    {
        public string ItemName { get; set; }
        public int ItemNumber { get; set; }
        public string Label { get; set; }
        public ItemValueType ValueType { get; set; }
        public CalfValueEntryDefinitionCustomDto Value { get; set; }
        public ItemConstraintsCustomDto Constraints { get; set; }
        public ItemEntryType EntryType { get; set; }
        public IList<ChoiceDefinitionDto> Choices { get; set; }
        public bool IsStored { get; set; }
        public bool IsProtected { get; set; }
    }
}
