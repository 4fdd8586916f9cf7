/*
 * Represents one protocol type choice in a selectable list. SelectCommand hands this item to
 * SelectItemCommand, which the owning list assigns, so the list decides what selection means.
 * Selected raises a change notification only when its value actually changes.
 */
using Dranovex.Mobile.Data.Entities;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class ProtocolTypeItemViewModel : MvxViewModel
    {
        bool _selected;

        public ProtocolTypeItemViewModel(ProtocolTypeOptions setting)
        {
            Setting = setting;
            SelectCommand = new MvxCommand(SelectCommandExecute);
        }

        public ProtocolTypeOptions Setting { get; }

        public string SettingText => Setting.ToDescription();

        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                _selected = value;
                RaisePropertyChanged();
            }
        }

        public IMvxCommand<ProtocolTypeItemViewModel> SelectItemCommand { get; set; }

        public IMvxCommand SelectCommand { get; }

        void SelectCommandExecute()
        {
            // When no handler has been assigned, selecting the item does nothing.
            SelectItemCommand?.Execute(this);
        }
    }
}
