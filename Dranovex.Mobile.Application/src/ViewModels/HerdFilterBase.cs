/*
 * Base for herd filters: a subclass decides in Evaluate whether a cow matches. IsEnabled and
 * FilteredCount raise change notices so that views and the filter screen can react. The subtitle
 * joins the count with a localized label, e.g. "12 " plus that label, but raises no notice of its
 * own when FilteredCount changes.
 */
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels
{
    public abstract class HerdFilterBase : MvxViewModel
    {
        private bool _isEnabled;
        private int _filteredCount;

        public abstract bool Evaluate(CowIndexViewModel cow);

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        public int FilteredCount
        {
            get => _filteredCount;
            set
            {
                _filteredCount = value;
                RaisePropertyChanged(nameof(FilteredCount));
            }
        }
        
        public string SubtitleToShow => $"{FilteredCount} {LocalizedResources.Worklists_Animals}";
    }
}
