/*
 * Base pager view model that maps page positions to view model types held in PageTypes and returns
 * the view model for a position, for its neighbours or for the current page. GetViewModel is the
 * one lookup path the others go through. It looks in a cache keyed by type and, on a miss, asks
 * the MvvmCross view model loader resolved from the IoC container for a new instance.
 * CurrentPageIndex drives the change notifications, and the generic subclass adds a typed Prepare
 * for navigation with a parameter.
 */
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

        /// <summary>
        /// Keyed by page type, so two positions that list the same type share one cache entry.
        /// </summary>
        private readonly Dictionary<Type, IMvxViewModel> _cachedViewModels = new Dictionary<Type, IMvxViewModel>();

        public ObservableCollection<Type> PageTypes { get; protected set; }

        public int CurrentPageIndex
        {
            get => _currentPageIndex;
            set
            {
                // Setting the same index again returns here and raises no notification.
                if (_currentPageIndex == value)
                    return;
                _currentPageIndex = value;
                RaisePropertyChanged(() => CurrentPageIndex);
                // PropertyChanged handlers run before PageChanged handlers, so both see the new
                // index.
                PageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler PageChanged;

        public IMvxViewModel GetViewModel(int position)
        {
            // A position outside PageTypes throws ArgumentOutOfRangeException from the collection
            // indexer before any loading happens.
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
            // A view model whose type is not in PageTypes gets -1 here, so its next page is
            // position 0.
            var currentPosition = PageTypes.IndexOf(currentViewModel.GetType());

            // A next page exists while at least one entry lies beyond the current one;
            // with 10 types, position 8 passes and position 9 does not.
            return PageTypes.Count > currentPosition + 1 ? GetViewModel(currentPosition + 1) : null;
        }

        public IMvxViewModel GetPreviousViewModel(IMvxViewModel currentViewModel)
        {
            var currentPosition = PageTypes.IndexOf(currentViewModel.GetType());

            // A previous page exists once the position exceeds 0, so position 0 (and -1)
            // return null.
            return currentPosition > 0 ? GetViewModel(currentPosition - 1) : null;
        }
    }

    public abstract class MorpheusPageViewModel<T> : MorpheusPageViewModel, IMvxViewModel<T>
    {
        public abstract void Prepare(T parameter);
    }
}
