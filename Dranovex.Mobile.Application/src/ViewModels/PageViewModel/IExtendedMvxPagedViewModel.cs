/*
 * An MvvmCross view model interface extended with a read-only Title string.
 */
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels.PageViewModel
{
    public interface IExtendedMvxPagedViewModel : IMvxViewModel
    {
        string Title { get; }
    }
}
