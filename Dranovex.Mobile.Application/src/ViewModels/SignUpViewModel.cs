/*
 * Collects an email address, checks it locally, and sends a sign-up request. Success navigates to
 * SignUpSuccessViewModel with the email, error code 4 shows an inline already-registered message,
 * and any other failure opens SignUpErrorViewModel. IsBusy is set only while the request and
 * navigation run.
 */
using MvvmCross.Commands;
using System.Threading.Tasks;
using System.Windows.Input;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class SignUpViewModel : BaseViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly ISignUpService _signUpService;

        private bool _isBusy;
        private string _validationMessage;
        private string _email;

        public SignUpViewModel(IMorpheusNavigationService navigationService, ISignUpService signUpService)
        {
            _navigationService = navigationService;
            _signUpService = signUpService;

            CancelCommand = new MvxAsyncCommand(CancelCommandExecute);
            SignUpCommand = new MvxAsyncCommand(SignUpCommandExecute);
        }

        public ICommand CancelCommand { get; }
        public ICommand SignUpCommand { get; }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        public string ValidationMessage
        {
            get => _validationMessage;
            set
            {
                _validationMessage = value;
                RaisePropertyChanged(nameof(ValidationMessage));
            }
        }

        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                RaisePropertyChanged(nameof(Email));
            }
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            IsBusy = false;
        }

        private async Task CancelCommandExecute()
        {
            await _navigationService.Navigation.Close(this);
        }

        private async Task SignUpCommandExecute()
        {
            // Validation runs before IsBusy is set, so an invalid email never shows the busy
            // state.
            if (!IsEmailValid()) return;
            IsBusy = true;

            var signUpResponse = await _signUpService.RequestSignUpEmailAsync(Email);
            // Item1 is the success flag; Item2 is the error code read only when it is false.
            if (signUpResponse.Item1)
                await _navigationService.Navigation.Navigate<SignUpSuccessViewModel, string>(Email);
            else
            {
                switch (signUpResponse.Item2)
                {
                    // Code 4 keeps the user on this screen with a message; any other code opens
                    // the general error screen.
                    case 4://email already Registerd
                        ValidationMessage = LocalizedResources.Credential_SignUp_EmailAlreadyRegistered;
                        break;
                    default://general error
                        await _navigationService.Navigation.Navigate<SignUpErrorViewModel>();
                        break;
                }
            }

            // Also reached after navigating away; ViewAppearing clears IsBusy again when the user
            // returns.
            IsBusy = false;
        }

        /// <summary>
        /// Null or "" gives the empty-email message, and text rejected by EmailHelper gives the
        /// invalid message. A valid email returns true and leaves any earlier ValidationMessage
        /// unchanged.
        /// </summary>
        private bool IsEmailValid()
        {
            if (string.IsNullOrEmpty(Email))
                ValidationMessage = LocalizedResources.Credential_EmailEmpty;
            else if (!EmailHelper.EmailIsValid(Email))
                ValidationMessage = LocalizedResources.Credential_EmailInvalid;
            else
                return true; //all ok return true

            //return false when validation condition not fullfilled
            return false;
        }
    }
}
