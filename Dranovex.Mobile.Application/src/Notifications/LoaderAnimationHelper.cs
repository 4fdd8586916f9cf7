/*
 * Forwards loader show, percentage update and dismiss calls to the injected loader view. Each call
 * is marshalled onto the main thread through the MvvmCross dispatcher, so callers on any thread
 * can use it. The parameterless show uses a default appearance built from the theme.
 */
using MvvmCross.Base;
using MvvmCross.UI;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Application.Notifications
{
    public class LoaderAnimationHelper : ILoaderAnimationHelper
    {
        private readonly ILoaderAnimationView _loaderView;
        private readonly ITheme _theme;
        private readonly IMvxMainThreadDispatcher _dispatcher;

        public LoaderAnimationHelper(ILoaderAnimationView loaderView, ITheme theme, IMvxMainThreadDispatcher dispatcher)
        {
            _loaderView = loaderView;
            _theme = theme;
            _dispatcher = dispatcher;
        }

        public void ShowLoader(LoaderAnimation loaderAnimation)
        {
            _dispatcher.RequestMainThreadAction(() =>
            {
                _loaderView.Show(loaderAnimation);
            });
        }

        public void ShowLoader()
        {
            ShowLoader(DefaultLoaderAnimation);
        }

        public void DismissLoader()
        {
            // Passing false turns off the dispatcher's maskExceptions flag for dismissal, while
            // show and update keep the default.
            _dispatcher.RequestMainThreadAction(() => _loaderView.Dismiss(), false);
        }

        public void Update(int percentage)
        {
            _dispatcher.RequestMainThreadAction(() =>
            {
                _loaderView.Update(percentage);
            });
        }

        /// <summary>
        /// Built anew on each access from theme colors and the localized network loader text, so a
        /// caller that changes one instance does not affect later defaults.
        /// </summary>
        private LoaderAnimation DefaultLoaderAnimation => new LoaderAnimation
        {
            BackgroundColor = _theme.DarkCerulean,
            PercentageColor = _theme.White,
            Description = LocalizedResources.Misc_Network_Loader,
            DescriptionColor = _theme.White
        };
    }
}
