/*
 * Drives the account menu. It builds a fixed list of items whose actions navigate to feedback or
 * settings, and it exposes commands for sign-out, going back and opening the help documentation.
 * Picking an item through SelectMenuItemCommand or SelectOption just invokes that item's action.
 * Sign-out resets the default cultures to the device language, cancels the navigation service
 * token, logs out, then navigates to authentication.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class MyAccountMenuViewModel : MvxViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IAuthenticationService     _authenticationService;
        private readonly string                     _deviceLanguage;
        private readonly INetworkHelper             _networkHelper;

        public MyAccountMenuViewModel(IMorpheusNavigationService navigationService, INetworkHelper networkHelper, IAuthenticationService authenticationService, RuntimeInformation runtimeInformation)
        {
            _navigationService     = navigationService;
            _networkHelper         = networkHelper;
            _authenticationService = authenticationService;
            _deviceLanguage        = runtimeInformation.DeviceLanguage;
            AppVersion             = runtimeInformation.Version;
            // The sign-out item has an empty action, so picking it from the list does nothing;
            // sign-out runs only through SignOutCommand.
            MenuItems              = new List<MyAccountMenuItem>
            {
                new MyAccountMenuItem(MyAccountOption.Feedback, GoToFeedback, true),
                new MyAccountMenuItem(MyAccountOption.SignOut, () => { }, true),
                new MyAccountMenuItem(MyAccountOption.Settings, GoToSettings, true)
            };

            SelectMenuItemCommand = new MvxCommand<MyAccountMenuItem>(SelectMenuItem);
            SignOutCommand = new MvxAsyncCommand(SignOutCommandExecuteAsync);
            BackCommand              = new MvxAsyncCommand(BackCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
        }

        public string AppVersion { get; }

        public ICommand GoToHelpDocumentationCommand { get; }

        public IList<MyAccountMenuItem> MenuItems { get; }

        public IMvxCommand<MyAccountMenuItem> SelectMenuItemCommand { get; }

        public void SelectMenuItem(MyAccountMenuItem selectedMenuItem)
        {
            selectedMenuItem.Action.Invoke();
        }

        public ICommand SignOutCommand { get; }

        public ICommand BackCommand { get; }

        public UserViewModel  User  => _navigationService.CurrentUser;

        public void SelectOption(MyAccountMenuItem selectedOption)
        {
            selectedOption.Action.Invoke();
        }

        public override void ViewDisappeared()
        {
            // When no dairy is open on leaving the menu, the selected summary is dropped as well.
            if (_navigationService.CurrentDairy == null)
                _navigationService.CurrentDairySummary = null;
        }


        private async Task SignOutCommandExecuteAsync()
        {
            // A null device language sets the default back to null, which makes new threads use
            // the system culture again.
            CultureInfo.DefaultThreadCurrentCulture = _deviceLanguage != null
                ? CultureInfo.CreateSpecificCulture(_deviceLanguage)
                : null;

            CultureInfo.DefaultThreadCurrentUICulture = _deviceLanguage != null
                ? CultureInfo.CreateSpecificCulture(_deviceLanguage)
                : null;

            // The token is cancelled before logout, so work tied to it is asked to stop before the
            // session ends.
            _navigationService?.CancellationTokenSource?.Cancel();

            await _authenticationService.LogoutAsync();
            await _navigationService.Navigation.Navigate<AuthenticationViewModel>(true);
        }

        private async Task BackCommandExecuteAsync()
        {
            await _navigationService.Navigation.Close(this);
        }

        /// <summary>
        /// This is async void so it fits a menu item's Action delegate; SelectMenuItem returns
        /// before navigation finishes and cannot await it.
        /// </summary>
        private async void GoToFeedback()
        {
            await _navigationService.Navigation.Navigate<FeedbackViewModel>();
        }

	    private async Task GoToHelpDocumentationCommandExecuteAsync()
	    {
			// Without a connection the browser is never opened and the command ends without any
			// message.
			if (!_networkHelper.CheckConnection())
				return;

			// The URL is read from the current configuration settings each time the command runs.
			await Browser.OpenAsync(new System.Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation), BrowserLaunchMode.SystemPreferred);
	    }

        private async void GoToSettings()
        {
            await _navigationService.Navigation.Navigate<UserSettingsViewModel>();
        }
    }
}
