/*
 * Wraps one CDatOptions value as a bindable option row. The label comes from the enum value's
 * description, and DisplayValue holds the text the user entered for that option, with a change
 * notification raised on every set, even when the text is unchanged.
 */
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Data.Entities;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class CDatOptionItemViewModel : MvxViewModel
    {
        private string _value;

        public CDatOptionItemViewModel(CDatOptions setting)
        {
            Setting = setting;
        }

        public CDatOptions Setting { get; }

        public string SettingText => Setting.ToDescription();

        public string DisplayValue
        {
            get => _value;
            set
            {
                _value = value;
                RaisePropertyChanged(nameof(DisplayValue));
            }
        }

        public ItemEntryDefinition ItemDefinition { get; set; }
    }
}
