/*
 * Adds a selectable flag to an option item, and every assignment to Selected raises a change
 * notification, even when the value is unchanged.
 */
namespace Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols
{
    public class ProtocolDetailItemViewModel : OptionItemViewModel
    {
        bool _selected;

        public bool Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                RaisePropertyChanged(nameof(Selected));
            }
        }
    }
}
