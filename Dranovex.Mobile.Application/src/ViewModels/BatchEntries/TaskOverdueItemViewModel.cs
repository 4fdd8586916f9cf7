/*
 * Wraps one TaskOverdueOptions value as a selectable list row. SettingText shows the option's
 * description, and SelectCommand passes the row itself to SelectItemCommand, which the owning list
 * assigns after construction and which decides what a selection does.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;

using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class TaskOverdueItemViewModel : MvxViewModel
    {
        bool _selected;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dranovex.Mobile.Application.ViewModels.BatchEntries.TaskOverdueItemViewModel"/> class.
        /// </summary>
        /// <param name="setting">Setting.</param>
        public TaskOverdueItemViewModel(TaskOverdueOptions setting)
        {
            Setting = setting;
            SelectCommand = new MvxCommand(SelectCommandExecute);
        }

        public TaskOverdueOptions Setting { get; }

        public string SettingText => Setting.ToDescription();

        public bool Selected
        {
            get => _selected;

            set
            {
                // Equal values return early, so bindings get no redundant notification.
                if (_selected == value)
                    return;
                _selected = value;

                RaisePropertyChanged(nameof(Selected));
            }
        }

        /// <summary>
        /// Set by the owner. While it is null, selecting the row does nothing.
        /// </summary>
        public IMvxCommand<TaskOverdueItemViewModel> SelectItemCommand { get; set; }

        public IMvxCommand SelectCommand { get; }

        void SelectCommandExecute()
        {
            // Passes this row so the owner knows which option was tapped.
            SelectItemCommand?.Execute(this);
        }
    }
}
