/*
 * Navigates to a view model with a presentation bundle. When clearBackStack is true, the bundle
 * holds a ClearBackStack key; otherwise it is empty. Both overloads pass the default cancellation
 * token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

#pragma warning disable SA1649    // File name should match first type name

namespace Dranovex.Mobile.Application.Extensions
#pragma warning restore SA1649    // File name should match first type name
{
    public static class MvxNavigationServiceExtensions
    {
        public static async Task Navigate<TViewModel>(this IMvxNavigationService navigationService, bool clearBackStack)
            where TViewModel : IMvxViewModel
        {
            var navParameters = new Dictionary<string, string>();
            // The flag is carried by the key alone; its value is null.
            if (clearBackStack)
                navParameters["ClearBackStack"] = null;

            await navigationService.Navigate<TViewModel>(new MvxBundle(navParameters), default(CancellationToken));
        }

        public static async Task Navigate<TViewModel>(this IMvxNavigationService navigationService, object parameter, bool clearBackStack)
            where TViewModel : IMvxViewModel
        {
            var navParameters = new Dictionary<string, string>();
            if (clearBackStack)
                navParameters["ClearBackStack"] = null;

            await navigationService.Navigate<TViewModel>(new MvxBundle(navParameters), default(CancellationToken));
        }
    }
}
