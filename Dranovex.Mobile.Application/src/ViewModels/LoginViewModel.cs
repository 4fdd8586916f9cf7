/*
 * Provides the login page. It binds email and password, validates both locally, calls the
 * authentication service off the UI thread, and on success hands the user and password to the PIN
 * screen. Every command first checks connectivity and does nothing when offline. Validation
 * errors, a network or credentials error, and an IsBusy flag are exposed as bindable properties.
 */
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class LoginViewModel : BaseViewModel, IExtendedMvxPagedViewModel
    {
        private readonly IAuthenticationService _loginService;
        private readonly INetworkHelper _networkHelper;
        private readonly INotificationHelper _notificationHelper;
        private bool _isBusy;
        /// <summary>
        /// The text fields start as empty strings rather than null, so bindings and validation see
        /// "" before the user types.
        /// </summary>
        private string _email = string.Empty;
        private string _emailErrorMessage = string.Empty;
        private string _password = string.Empty;
        private string _passwordErrorMessage = string.Empty;
        private string _networkErrorMessage = string.Empty;

        public LoginViewModel(
            IMorpheusNavigationService navigationService,
            IAuthenticationService loginService,
            INetworkHelper networkHelper,
            INotificationHelper notificationHelper)
        {
            NavigationService = navigationService;
            _loginService = loginService;
            _networkHelper = networkHelper;
            _notificationHelper = notificationHelper;
            // The app version is read once from RuntimeInformation resolved from the container.
            AppVersion = Mvx.IoCProvider.Resolve<RuntimeInformation>().Version;
            LoginCommand = new MvxAsyncCommand(LoginCommandExecute);
            SignUpCommand = new MvxAsyncCommand(SignUpCommandExecute);
            ForgotPasswordCommand = new MvxAsyncCommand(ForgotPasswordExecute);
        }

        public string AppVersion { get; }

        public string PagedViewId => nameof(LoginViewModel);

        public string Title => LocalizedResources.Credential_Credentials;

        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                RaisePropertyChanged();
            }
        }

        public string EmailErrorMessage
        {
            get => _emailErrorMessage;
            set
            {
                _emailErrorMessage = value;
                RaisePropertyChanged();
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                RaisePropertyChanged();
            }
        }

        public string PasswordErrorMessage
        {
            get => _passwordErrorMessage;
            set
            {
                _passwordErrorMessage = value;
                RaisePropertyChanged();
            }
        }

        public string NetworkErrorMessage
        {
            get => _networkErrorMessage;
            set
            {
                _networkErrorMessage = value;
                RaisePropertyChanged();
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged();
            }
        }

        public ICommand LoginCommand { get; }

        public ICommand SignUpCommand { get; }

        public ICommand ForgotPasswordCommand { get; }

        /// <summary>
        /// An empty email shows the "empty" message and an email rejected by EmailHelper shows the
        /// "invalid" message. Both cases clear the network error so that only the field message is
        /// visible. A valid email clears its error and is the only case that returns true.
        /// </summary>
        public bool ValidateEmail()
        {
            var result = false;

            if (string.IsNullOrEmpty(Email))
            {
                EmailErrorMessage = LocalizedResources.Credential_EmailEmpty;
                NetworkErrorMessage = string.Empty;
            }
            else if (!EmailHelper.EmailIsValid(Email))
            {
                EmailErrorMessage = LocalizedResources.Credential_EmailInvalid;
                NetworkErrorMessage = string.Empty;
            }
            else
            {
                result = true;
                EmailErrorMessage = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Only emptiness is checked. Any non-empty password passes, with no length or format rule.
        /// </summary>
        public bool ValidatePassword()
        {
            var result = false;

            if (string.IsNullOrEmpty(Password))
            {
                PasswordErrorMessage = LocalizedResources.Credential_PasswordEmpty;
                NetworkErrorMessage = string.Empty;
            }
            else
            {
                result = true;
                PasswordErrorMessage = string.Empty;
            }

            return result;
        }

        private async Task LoginCommandExecute()
        {
            if (!_networkHelper.CheckConnection())
                return;

            // Clears the error from any previous attempt before the new one.
            NetworkErrorMessage = string.Empty;

            if (ValidateAll())
            {
                IsBusy = true;

                // Task.Run moves the login call off the calling thread; the third argument is
                // passed as an empty string.
                var loginResult = await Task.Run(() => _loginService.LoginAsync(Email, Password, ""));

                if (!loginResult.IsSuccessResult)
                    OnLoginFailed();
                else
                    await OnLoginSucceeded(loginResult.SuccessValue);

                // Reached after both success and failure, so the busy state ends either way,
                // provided nothing above throws.
                IsBusy = false;
            }
        }

        private async Task SignUpCommandExecute()
        {
            if (!_networkHelper.CheckConnection())
                return;

            await NavigationService.Navigation.Navigate<SignUpViewModel>();
        }

        /// <summary>
        /// The non-short-circuit &amp; runs both validators even when the email fails. With an
        /// empty email and an empty password, both error messages appear at once.
        /// </summary>
        private bool ValidateAll() => ValidateEmail() & ValidatePassword();

        private async Task ForgotPasswordExecute()
        {
            if (!_networkHelper.CheckConnection())
                return;
            await NavigationService.Navigation.Navigate<ForgotPasswordViewModel>();
        }

        private async Task OnLoginSucceeded(User user)
        {
            // The password typed here is carried on to PinViewModel along with the user.
            var navigationParameters = new PinViewModel.NavigationParameters
            {
                User = user,
                Password = Password
            };

            // The user's language is applied to the current culture before the PIN screen opens.
            CultureInfo.CurrentCulture.SetSpecificCulture(user.Details.Language);
            await NavigationService.Navigation.Navigate<PinViewModel, PinViewModel.NavigationParameters>(navigationParameters);
        }

        /// <summary>
        /// Turns literal backslash-n sequences in the resource text into real line breaks, so
        /// "Wrong\nTry again" shows as two lines.
        /// </summary>
        private void OnLoginFailed() => NetworkErrorMessage = LocalizedResources.Credential_CredentialsError.Replace(@"\n", System.Environment.NewLine);
    }
}
