using System;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    /// <summary>
    /// One cell of an event entry row: the item it edits, the text it shows and the action a tap runs.
    /// The cell counts as modified while its title differs from the default (empty) title.
    /// </summary>
    public class GenericEventCellItem : MvxNotifyPropertyChanged
    {
        private string _title;
        private bool _isEnabled;
        private bool _isToday;
        private object _value;

        public GenericEventCellItem(int id, StandardEventCode eventCode, ItemEntryType entryType, StandardItemNumber itemNumber,
            string itemDescription, string label, ItemValueType valueType, Action actionEntry, bool isRequired, bool isEnabled)
        {
            Id = id;
            EventCode = eventCode;
            EntryType = entryType;
            ItemNumber = itemNumber;
            ItemDescription = itemDescription;
            Label = label;
            ValueType = valueType;
            IsRequired = isRequired;
            _isEnabled = isEnabled;
            _title = GetDefaultTitle(true);
            SelectCellCommand = new MvxCommand(() => actionEntry?.Invoke());
        }

        public int Id { get; }
        public StandardEventCode EventCode { get; }
        public ItemEntryType EntryType { get; }
        public StandardItemNumber ItemNumber { get; }
        public string ItemDescription { get; }
        public string Label { get; }
        public ItemValueType ValueType { get; }
        public bool IsRequired { get; }
        public bool IsProtocol => ItemNumber == StandardItemNumber.EventWithProtocol;
        public IMvxCommand SelectCellCommand { get; }

        /// <summary>
        /// Shown above the value once the cell holds one.
        /// </summary>
        public string SubTitle => GetDefaultTitle();

        public string Title
        {
            get => _title;
            set
            {
                if (!SetProperty(ref _title, value)) return;
                RaisePropertyChanged(nameof(IsModified));
            }
        }

        public bool IsModified => !string.IsNullOrEmpty(_title) && _title != GetDefaultTitle(true);

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        public bool IsToday
        {
            get => _isToday;
            set => SetProperty(ref _isToday, value);
        }

        public object Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        /// <summary>
        /// The item's label (its description when it has none); as cell text (asCellText) an
        /// unlabelled item shows nothing.
        /// </summary>
        public string GetDefaultTitle(bool asCellText = false) =>
            !string.IsNullOrEmpty(Label) ? Label : asCellText ? string.Empty : ItemDescription;
    }
}
