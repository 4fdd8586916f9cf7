// Stand-in for MvvmCross (not served here): the view marker interface and the presenter a platform setup registers.
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxView
    {
    }
}

namespace MvvmCross.Presenters
{
    // Registered in the container by the platform setup; the navigation service hands every request to it.
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> Close(IMvxViewModel viewModel);
    }
}
