/*
 * Confirmation screen shown after a sign-up email request. Prepare receives the email that
 * SignUpViewModel passes and exposes it through Email for binding. GoToSignUpCommand navigates to
 * AuthenticationViewModel with true as its parameter.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Windows.Input;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class SignUpSuccessViewModel : MvxViewModel<string>
    {
        private readonly IMorpheusNavigationService _navigationService;

        private string _email;

        public SignUpSuccessViewModel(IMorpheusNavigationService navigationService)
        {
            _navigationService = navigationService;

            GoToSignUpCommand = new MvxAsyncCommand(GoToSignUpCommandExecute);
        }

        /// <summary>
        /// Navigates to AuthenticationViewModel with true; this screen stays on the navigation
        /// stack.
        /// </summary>
        private async System.Threading.Tasks.Task GoToSignUpCommandExecute() =>
            await _navigationService.Navigation.Navigate<AuthenticationViewModel, bool>(true);

        public ICommand GoToSignUpCommand { get; }

        public string Email
        {
            get => _email;
            set { _email = value; RaisePropertyChanged(nameof(Email)); }
        }

        public override void Prepare(string email)
        {
            Email = email;
        }
    }
}
