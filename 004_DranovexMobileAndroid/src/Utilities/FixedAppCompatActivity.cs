using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Android.Utilities
{
    // Base of the app's activities: an MvvmCross AppCompat activity bound to its view model.
    public class FixedAppCompatActivity<TViewModel> : MvxAppCompatActivity<TViewModel> where TViewModel : class, IMvxViewModel
    {
    }
}
