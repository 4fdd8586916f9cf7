using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MvvmCross;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels.PageViewModel
{
    public abstract class MorpheusPageViewModel : BaseViewModel, IExtendedMvxPageViewModel
    {
        private const int PAGES = 6;
        private int _currentPageIndex;

        private readonly Dictionary<Type, IMvxViewModel> _cachedViewModels = new Dictionary<Type, IMvxViewModel>();

        public ObservableCollection<Type> PageTypes { get; protected set; }

        public int CurrentPageIndex
        {
            get => _currentPageIndex;
            set
            {
                // Setting the same index again raises no property change and no PageChanged event.
                if (_currentPageIndex == value)
                    return;
                _currentPageIndex = value;
                RaisePropertyChanged(() => CurrentPageIndex);
                PageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler PageChanged;

        /// <summary>
        /// Returns the cached instance for the page type if one exists; otherwise loads a new one
        /// each call without storing it.
        /// </summary>
        public IMvxViewModel GetViewModel(int position)
        {
            // Position must lie within PageTypes, or the indexer throws.
            if (_cachedViewModels.TryGetValue(PageTypes[position], out var viewModel))
                return viewModel;
            return Mvx.IoCProvider.Resolve<IMvxViewModelLoader>()
                .LoadViewModel(new MvxViewModelRequest(PageTypes[position], null, null), null, null);
        }

        public IMvxViewModel GetDefaultViewModel()
        {
            return GetViewModel(CurrentPageIndex);
        }

        public IMvxViewModel GetNextViewModel(IMvxViewModel currentViewModel)
        {
            // IndexOf returns -1 when the view model's type is not a page type.
            var currentPosition = PageTypes.IndexOf(currentViewModel.GetType());

            // A next page exists only while more than PAGES entries lie beyond the current one;
            // with 10 types, position 3 passes and position 4 does not.
            return PageTypes.Count > currentPosition + PAGES ? GetViewModel(currentPosition + 1) : null;
        }

        public IMvxViewModel GetPreviousViewModel(IMvxViewModel currentViewModel)
        {
            var currentPosition = PageTypes.IndexOf(currentViewModel.GetType());

            // A previous page exists only once the position exceeds PAGES, so positions 0 through
            // 6 return null.
            return currentPosition > PAGES ? GetViewModel(currentPosition - 1) : null;
        }
    }

    /// <summary>
    /// Adds typed parameter preparation on top of the pager.
    /// </summary>
    public abstract class MorpheusPageViewModel<T> : MorpheusPageViewModel, IMvxViewModel<T>
    {
        public abstract void Prepare(T parameter);
    }
}
