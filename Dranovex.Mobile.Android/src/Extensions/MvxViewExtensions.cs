/*
 * Shows or hides the soft keyboard for an MvvmCross view using an InputMethodManager resolved from
 * the IoC container. That manager must be registered before either call. The view argument is not
 * otherwise used.
 */
namespace Dranovex.Mobile.Android.Extensions
{
    using global::Android.Views.InputMethods;
    using MvvmCross;
    using MvvmCross.Views;

    public static class MvxViewExtensions
    {
        public static void ShowKeyboard(this IMvxView view)
        {
            var inputMethodManager = Mvx.IoCProvider.Resolve<InputMethodManager>();
            // This toggles, so calling it while the keyboard is already showing hides it.
            inputMethodManager.ToggleSoftInput(ShowFlags.Implicit, HideSoftInputFlags.ImplicitOnly);
        }

        public static void HideKeyboard(this IMvxView view, global::Android.OS.IBinder binder)
        {
            var inputMethodManager = Mvx.IoCProvider.Resolve<InputMethodManager>();
            // The binder is the window token of the window whose keyboard should close. Flags 0
            // impose no hide condition.
            inputMethodManager.HideSoftInputFromWindow(binder, 0);
        }
    }
}
