/*
 * Abstract base for task filters. Each subclass decides in Evaluate whether a task passes, and
 * exposes bindable enabled state and a count of matches.
 */
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
	public abstract class TaskFilterBase : MvxViewModel
    {
        private bool _isEnabled;

		private int _filteredCount;

        public abstract bool Evaluate(TaskItemViewModel task);

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; RaisePropertyChanged(() => IsEnabled); }
        }

        public int FilteredCount
        {
            get { return _filteredCount; }
            set { _filteredCount = value; RaisePropertyChanged(() => FilteredCount); }
        }

        public string SubtitleToShow
        {
            // Computed on every read; for example, a FilteredCount of 3 gives "3" followed by a
            // space and the localized task label.
            get { return string.Format("{0} {1}",FilteredCount, LocalizedResources.Worklists_Task); }
        }
    }
}
