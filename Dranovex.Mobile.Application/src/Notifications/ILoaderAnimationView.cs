/*
 * View side of the loader: show an animation, update a percentage, dismiss.
 */
namespace Dranovex.Mobile.Application.Notifications
{
    public interface ILoaderAnimationView
    {
        void Show(LoaderAnimation loaderAnimation);
        void Update(int percentage);
        void Dismiss();

    }
}
