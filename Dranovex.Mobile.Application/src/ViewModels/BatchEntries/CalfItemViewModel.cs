/*
 * Holds one labelled calf field for display. DisplayValue is the notified text that bindings show,
 * while Value and ItemDefinition carry the underlying data and its definition without raising
 * notifications.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class CalfItemViewModel : MvxViewModel
    {
        private string _value;

        public string Label { get; set; }

        public string DisplayValue
        {
            get => _value;
            set
            {
                _value = value;
                RaisePropertyChanged(nameof(DisplayValue));
            }
        }

        public object Value { get; set; }

        public ItemEntryDefinition ItemDefinition { get; set; }
    }
}
