using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Android.Utilities
{
    /// <summary>
    /// Base of the app's activities: an MvvmCross AppCompat activity bound to its view model.
    /// </summary>
    public class FixedAppCompatActivity<TViewModel> : MvxAppCompatActivity<TViewModel> where TViewModel : class, IMvxViewModel
    {
    }
}
