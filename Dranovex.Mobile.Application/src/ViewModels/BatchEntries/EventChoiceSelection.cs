using System.Collections.Generic;
using Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;
using ItemConstraints = Dranovex.Mobile.Data.Entities.ItemConstraints;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    /// <summary>
    /// Holds the state of one entry row while the user edits a batch event. Only the set of the row
    /// matching Type is expected to be filled: CalfItem, ProtocolItem, AddAnimalItem, CowItems or
    /// OptionItems.
    /// </summary>
    public class EventChoiceSelection
    {
        /// <summary>
        /// Type of the item entry, used to display correct data.
        /// </summary>
        public ItemEntryType Type { get; set; }

        /// <summary>
        /// The ItemNumber, used to display correct data.
        /// </summary>
        public StandardItemNumber ItemNumber { get; set; }

        /// <summary>
        /// The item title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The item subtitle.
        /// </summary>
        public string SubTitle { get; set; }

        /// <summary>
        /// The item index in the IEntryEvent item.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The sire index.
        /// </summary>
        public int SireIndex { get; set; }

        /// <summary>
        /// The item EventDefinition.
        /// </summary>
        public EventEntryViewModel EventDefinition { get; set; }

        /// <summary>
        /// The item display options.
        /// </summary>
        public IList<ChoiceDefinition> OptionItems { get; internal set; }

        /// <summary>
        /// The parsed type of the item value.
        /// </summary>
        public ItemValueType ValueType { get; internal set; }

        /// <summary>
        /// The item name string.
        /// Used for identification of item.
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// The item contraints.
        /// </summary>
        public ItemConstraints Constraint { get; set; }

        /// <summary>
        /// Related calf row; stays null unless the entry concerns a calf.
        /// </summary>
        public CalfItemViewModel CalfItem { get; set; }

        /// <summary>
        /// Related protocol row; stays null unless the entry belongs to a protocol.
        /// </summary>
        public ProtocolItemViewModel ProtocolItem { get; set; }

        /// <summary>
        /// Related new-animal row; stays null unless the entry adds an animal.
        /// </summary>
        public AddAnimalItemViewModel AddAnimalItem { get; set; }

        /// <summary>
        /// The item value.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The display cow options.
        /// </summary>
        public IList<CowItem> CowItems { get; internal set; }

        /// <summary>
        /// Index offsets for each item type.
        /// </summary>
        public IDictionary<StandardItemNumber, int> IndexDictionary { get; set; }
    }
}
