/*
 * Holds one row of the add-animal form: a label, the raw Value that the details screen parses by
 * the definition's item number, and a display text that notifies bound views when it changes.
 */
using MvvmCross.ViewModels;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal
{
    public class AddAnimalItemViewModel : MvxViewModel
    {
        private string _value;

        public string Label { get; set; }
        public string DisplayValue
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged(nameof(DisplayValue));
            }
        }

        public object Value { get; set; }
        public Sire SireSelected { get; set; }
        public ItemEntryDefinition ItemDefinition { get; set; }
    }
}
