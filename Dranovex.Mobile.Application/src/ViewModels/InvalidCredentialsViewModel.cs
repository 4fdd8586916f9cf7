/*
 * Shows a non-cancellable wrong-password dialog once the view appears. After the user closes it,
 * the stored current user is deleted, the session is logged out and the app returns to
 * authentication. The whole sequence runs on a thread-pool thread started from ViewAppeared.
 */
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class InvalidCredentialsViewModel : MvxViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IAuthenticationService _authenticationService;
        private readonly IUserService _userService;

        public InvalidCredentialsViewModel(
            IMorpheusNavigationService navigationService,
            IAuthenticationService authenticationService,
            IUserService userService)
        {
            _navigationService = navigationService;
            _authenticationService = authenticationService;
            _userService = userService;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Started with Task.Run and not awaited, so ViewAppeared returns at once while the
            // dialog flow continues.
            Task.Run(ShowInvalidCredentialsDialogAsync);
        }

        private async Task ShowInvalidCredentialsDialogAsync()
        {
            // With cancellation disabled and only a Close action, the dialog can end only through
            // the user pressing Close.
            var logoutParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Credential_WrongPassword_Title,
                Description = LocalizedResources.Credential_WrongPassword_Description,
                SecondaryActionText = LocalizedResources.Misc_Close,
                AllowCancellation = false
            };

            // The dialog result is not examined; any outcome leads to removing the user.
            await _navigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(logoutParams);

            await RemoveUserAndNavigateToCredentialsAsync();
        }

        private async Task RemoveUserAndNavigateToCredentialsAsync()
        {
            // The local user record is deleted first, then the session is logged out, and only
            // then does navigation leave for authentication.
            _userService.DeleteUser(_navigationService.CurrentUser.Details.Id);
            await _authenticationService.LogoutAsync();
            await _navigationService.Navigation.Navigate<AuthenticationViewModel>(true);
        }
    }
}
