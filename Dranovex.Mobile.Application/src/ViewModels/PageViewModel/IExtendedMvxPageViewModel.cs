using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels.PageViewModel
{
    /// <summary>
    /// Pager contract: hands out page view models by position and signals page changes.
    /// Paged view model: page types are listed and selected by index.
    /// </summary>
    public interface IExtendedMvxPageViewModel : IMvxViewModel, INotifyPropertyChanged
    {
        event EventHandler PageChanged;
        ObservableCollection<Type> PageTypes { get; }
        int CurrentPageIndex { get; set; }

        /// <summary>
        /// Returns the view model for the page at the given position.
        /// </summary>
        IMvxViewModel GetViewModel(int position);

        IMvxViewModel GetDefaultViewModel();
    }
}
