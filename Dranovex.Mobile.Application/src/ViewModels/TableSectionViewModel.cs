/*
 * Holds a titled, collapsible section of items of any type; CollapseCommand flips IsCollapsed, and
 * the setter raises a change notification so a bound view can show or hide Items.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.UI;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class TableSectionViewModel<T> : MvxViewModel
    {
        /// <summary>
        /// Sections start collapsed until the command runs once.
        /// </summary>
        private bool _isCollapsed = true;
        public TableSectionViewModel(string title, MvxObservableCollection<T> items)
        {
            Title = title;
            Items = items;
            CollapseCommand = new MvxCommand(CollapseCommandExecute);
        }

        public MvxColor BackgroundColor { get; set; }
        public MvxColor ForegroundColor { get; set; }
        public string Title { get; }

        public bool IsCollapsed
        {
            get => _isCollapsed;
            set
            {
                // Setting the same value again raises no notification.
                if (_isCollapsed == value) return;
                _isCollapsed = value;
                RaisePropertyChanged(nameof(IsCollapsed));
            }
        }

        public MvxObservableCollection<T> Items { get; }
        public ICommand CollapseCommand { get; }

        private void CollapseCommandExecute()
        {
            IsCollapsed = !IsCollapsed;
        }
    }
}
