/*
 * Describes one item that can be entered for a calf: its name and number, the kind of value and of
 * entry, and the constraints on it.
 */
using Dranovex.Models.Herd;
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class CalfItemEntryDefinition
    {
        #region Properties

        public string ItemName { get; set; }

        public int ItemNumber { get; set; }

        public ItemValueType ValueType { get; set; }

        public ItemEntryType EntryType { get; set; }

        public ItemConstraints Constraints { get; set; }

        #endregion //Properties
    }
}
