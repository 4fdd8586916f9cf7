/*
 * Describes one item that can be entered, with its name, number, label, value and entry types, the
 * choices offered, its constraints and two flags.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class ItemEntryDefinition
    {
        public string ItemName { get; set; }

        public int ItemNumber { get; set; }

        public string Label { get; set; }

        public ItemValueType ValueType { get; set; }

        public object Value { get; set; }

        public ItemEntryType EntryType { get; set; }

        public IList<ChoiceDefinition> Choices { get; set; }

        /// <summary>
        /// Typed as the base class, so it can hold an IntegerItemConstraints or a
        /// StringItemConstraints instance.
        /// </summary>
        public ItemConstraints Constraints { get; set; }

        public bool IsStored { get; set; }

        public bool IsProtected { get; set; }
    }
}
