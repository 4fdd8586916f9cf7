using System;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels.PageViewModel
{
    /// <summary>
    /// Pager contract: hands out page view models by position and signals page changes.
    /// </summary>
    public interface IExtendedMvxPageViewModel
    {
        event EventHandler PageChanged;

        IMvxViewModel GetViewModel(int position);

        IMvxViewModel GetDefaultViewModel();
    }
}
