using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// At the moment this view model represents both the email already in use error AND the general error
    /// </summary>
    public class SignUpErrorViewModel : MvxViewModel
    {
        /// <summary>
        /// Used for both the "e-mail already in use" error and the general sign-up error.
        /// </summary>
        private readonly IMorpheusNavigationService _navigationService;

        public SignUpErrorViewModel(IMorpheusNavigationService navigationService)
        {
            _navigationService = navigationService;

            BackToSignUpCommand = new MvxAsyncCommand(BackToSignUpCommandExecute);
        }

        public ICommand BackToSignUpCommand { get; }

        private async System.Threading.Tasks.Task BackToSignUpCommandExecute()
        {
            // Closing returns to the sign-up screen this error was opened from.
            await _navigationService.Navigation.Close(this);
        }
    }
}
