/*
 * Represents one GenderOptions choice as a selectable row. Tapping runs SelectCommand, which hands
 * this row to the parent's SelectItemCommand, so the parent decides what selection means. Selected
 * raises a notification only when its value actually changes.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class CalfGenderItemViewModel : MvxViewModel
    {
        private bool _selected;

        public CalfGenderItemViewModel(GenderOptions setting)
        {
            Setting = setting;
            SelectCommand = new MvxCommand(SelectCommandExecute);
        }

        public GenderOptions Setting { get; }

        public string SettingText => Setting.ToDescription();

        public bool Selected
        {
            get => _selected;
            set
            {
                // Returning early on an equal value means that setting Selected on every row
                // raises notifications only for rows whose state flips.
                if (_selected == value)
                {
                    return;
                }

                _selected = value;
                RaisePropertyChanged(nameof(Selected));
            }
        }

        /// <summary>
        /// The owning view model assigns this after construction. While it is null, SelectCommand
        /// does nothing.
        /// </summary>
        public IMvxCommand<CalfGenderItemViewModel> SelectItemCommand { get; set; }

        public IMvxCommand SelectCommand { get; }

        private void SelectCommandExecute()
        {
            SelectItemCommand?.Execute(this);
        }
    }
}
