/*
 * Shows a loader, optionally with a given LoaderAnimation, updates its percentage, and dismisses
 * it.
 */
namespace Dranovex.Mobile.Application.Notifications
{
    public interface ILoaderAnimationHelper
    {
        void ShowLoader(LoaderAnimation loaderAnimation);
        void ShowLoader();
        void Update(int percentage);
        void DismissLoader();
    }
}
