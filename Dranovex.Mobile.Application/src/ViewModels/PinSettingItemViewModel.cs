/*
 * A single row in a PIN settings list. It wraps a PinSettings value and shows its description, and
 * it raises Selected changes only when the value actually changes.
 */
namespace Dranovex.Mobile.Application.ViewModels
{
    using Dranovex.Mobile.Data.Entities;
    using MvvmCross.Commands;
    using MvvmCross.ViewModels;
    using Dranovex.Mobile.Application.Extensions;

    public class PinSettingItemViewModel : MvxViewModel
    {
        private bool _selected;

        public PinSettingItemViewModel(PinSettings setting)
        {
            Setting = setting;
            SelectCommand = new MvxCommand(SelectCommandExecute);
        }

        public PinSettings Setting { get; }

        public string SettingText => Setting.ToDescription();

        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value)
                {
                    return;
                }
                _selected = value;
                RaisePropertyChanged(() => Selected);
            }
        }

        /// <summary>
        /// Set by the owning list. SelectCommand forwards this row to it, and nothing happens while
        /// it is null.
        /// </summary>
        public IMvxCommand<PinSettingItemViewModel> SelectPinSettingCommand { get; set; }

        public IMvxCommand SelectCommand { get; }

        private void SelectCommandExecute()
        {
            SelectPinSettingCommand?.Execute(this);
        }
    }
}
