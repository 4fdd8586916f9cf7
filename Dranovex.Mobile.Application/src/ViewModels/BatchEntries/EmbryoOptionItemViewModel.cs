/*
 * Wraps one embryo option for a batch-entry list, pairing the setting and its ToDescription text
 * with a user-entered value and an item definition.
 */
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Data.Entities;

using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class EmbryoOptionItemViewModel : MvxViewModel
    {
        string _value;

        public EmbryoOptionItemViewModel(EmbryoOptions setting)
        {
            Setting = setting;
        }

        public EmbryoOptions Setting { get; }

        public string SettingText => Setting.ToDescription();
        
        public string DisplayValue
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                // Raises a change notification on every assignment, even when the value is
                // unchanged.
                RaisePropertyChanged(nameof(DisplayValue));
            }
        }

        public ItemEntryDefinition ItemDefinition
        {
            get; set;
        }
    }
}
