/*
 * Drives the PIN screen through three stages: choosing a new PIN, confirming it, or entering an
 * existing one. Prepare picks the stage from the navigation parameters, and the confirm command
 * either opens a second instance of this view model for confirmation, stores the PIN, or checks it
 * through LoginAsync. Each accepted PIN starts OnPinValidationSucceeded on a background task. That
 * method fetches initial data for new users, cleans expired packages, raises
 * PinValidationSucceeded and UserLogged, and navigates to DairyTabsViewModel. Failures only set
 * ErrorMessage, whose setter also raises ErrorStateChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class PinViewModel : BaseViewModel<PinViewModel.NavigationParameters>
    {
        /// <summary>
        /// State passed between PIN screens: the first screen gets User and, for a new user,
        /// Password, and the confirmation screen also gets FirstPin. Prepare reads User.Settings
        /// without a null check, so User must be set.
        /// </summary>
        public class NavigationParameters
        {
            /// <summary>
            /// FAP users have no authentication token or refresh token. They can hit the API only with the user information.
            /// </summary>
            public User User { get; set; }
            /// <summary>
            /// The password for better security.
            /// </summary>
            public string Password { get; set; }
            /// <summary>
            /// The firs pin inserted by the user before the confirmation.
            /// </summary>
            public string FirstPin { get; set; }
        }

        /// <summary>
        /// Set only in Prepare and switched on in ConfirmPinCommandExecuteAsync; NewPin and
        /// ConfirmNewPin are handled by two separate instances of this view model.
        /// </summary>
        public enum Stage
        {
            NewPin,
            ConfirmNewPin,
            EnterExistingPin
        }

        private readonly IAuthenticationService _authenticationService;
        private readonly ISetupService _setupService;

        /// <summary>
        /// Read once at construction and used by BackCommandExecuteAsync to reset the default
        /// thread cultures.
        /// </summary>
        private readonly string _deviceLanguage;

        private string _pinCode = string.Empty;
        private User _currentUser;
        private string _password;
        /// <summary>
        /// PIN typed on the earlier screen; any non-blank value makes this instance the
        /// confirmation screen.
        /// </summary>
        private string _previousPin;
        private string _errorMessage = string.Empty;
        private UserViewModel _user;
        private Stage _stage;
        private bool _isBusy;

        /// <summary>
        /// Raised by the ErrorMessage setter with the new text, including the empty string the
        /// confirm command sets before each attempt.
        /// </summary>
        public event EventHandler<string> ErrorStateChanged;
        public event EventHandler PinValidationSucceeded;

        public PinViewModel(IMorpheusNavigationService navigationService,IAuthenticationService authenticationService, ISetupService setupService, IHerdService herdService)
        {
            _authenticationService = authenticationService;
            APIClientService = herdService; 
            NavigationService = navigationService;
            _setupService = setupService;
            _deviceLanguage = MvvmCross.Mvx.IoCProvider.Resolve<RuntimeInformation>().DeviceLanguage;
            ConfirmPinCommand = new MvxAsyncCommand(ConfirmPinCommandExecuteAsync);
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
        }

        public ICommand ConfirmPinCommand { get; }
        public ICommand BackCommand { get; }

        public UserViewModel User
        {
            get => _user;
            private set
            {
                _user = value;
                RaisePropertyChanged(nameof(User));
            }
        }

        public Stage CurrentStage
        {
            get => _stage;
            set
            {
                _stage = value;
                RaisePropertyChanged(nameof(CurrentStage));
            }
        }

        public string PinCode
        {
            get => _pinCode;
            set
            {
                _pinCode = value;
                RaisePropertyChanged(nameof(PinCode));
            }
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(nameof(ErrorMessage));
                ErrorStateChanged?.Invoke(this, value);
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// True only when a non-empty password was passed, e.g. "abc" gives NewPin (with no
        /// FirstPin) and an initial data fetch after success; null or "" gives EnterExistingPin.
        /// </summary>
        public bool IsNewUser => !String.IsNullOrEmpty(_password);

        /// <summary>
        /// When true, Prepare starts the success flow at once without PIN entry, and that flow logs
        /// in with the stored settings PIN.
        /// </summary>
        public bool IsCurrentPen { get; private set; }

        public event EventHandler<Dictionary<string, string>> UserLogged;

        public override void Prepare(NavigationParameters parameters)
        {
            // CurrentUser is assigned before the success task can start because
            // OnPinValidationSucceeded reads the user from NavigationService.CurrentUser.
            NavigationService.CurrentUser = new UserViewModel(parameters.User);
            IsCurrentPen = parameters.User.Settings.IsPinEntryCurrent();
            // The task is handed to UnwrapExceptionOnMainThread with the dispatcher rather than
            // awaited, so Prepare carries on without waiting for it.
            if (IsCurrentPen)
                Task.Run(OnPinValidationSucceeded).UnwrapExceptionOnMainThread(AsyncDispatcher);


            _currentUser = parameters.User;
            User = new UserViewModel(_currentUser);
            _password = parameters.Password;
            _previousPin = parameters.FirstPin;

            NavigationService.FirebaseTracker.AddLog($"{nameof(PinViewModel)} - Login succeded - User: " +
                                                     $"{NavigationService.CurrentUser?.User?.Id} - {NavigationService.CurrentUser?.User?.DisplayName}",
                PriorityLevel.Trace, Tags.Trace);

            // FirstPin "1234" gives ConfirmNewPin whatever the password; no FirstPin but a
            // password gives NewPin; neither gives EnterExistingPin.
            if (!String.IsNullOrWhiteSpace(_previousPin))
                CurrentStage = Stage.ConfirmNewPin;
            else
            {
                CurrentStage = IsNewUser ? Stage.NewPin : Stage.EnterExistingPin;
            }
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Clears the typed PIN and the busy flag each time the view shows, so values from an
            // earlier attempt are not shown again.
            PinCode = String.Empty;
            IsBusy = false;
        }

        private async Task OnPinValidationSucceeded()
        {
            // Only new users fetch initial data, and that call goes through RunSafe; the clean-up
            // below is awaited directly.
            if (IsNewUser)
            {
                await RunSafe(async () =>
                {
                    //fetch initial date if it is the first time after login
                    await _setupService.FetchInitialData(NavigationService.CurrentUser.User);
                });
            }

            // Runs for every user before PinValidationSucceeded is raised.
            await _setupService.CleanUpExpiredPackagesAsync(NavigationService.CurrentUser.User);
            PinValidationSucceeded?.Invoke(this, EventArgs.Empty);

            NavigationService.FirebaseTracker.AddLog($"{nameof(PinViewModel)} - Pin validated", PriorityLevel.Trace, Tags.Trace);

            // The entered-PIN path has already called LoginAsync with false, so only the
            // current-pen path logs in here, with the stored PIN and true.
            if (IsCurrentPen)
                await _authenticationService.LoginAsync(NavigationService.CurrentUser.User, NavigationService.CurrentUser.User.Settings.Pin, true);

            SetPendoVisitor();

            // ContinueWith runs the lambda once navigation completes, faulted or not; the awaited
            // continuation finishes when GetSystemMessagesAsync returns its task, not when that
            // task completes.
            await NavigationService.Navigation.Navigate<DairyTabsViewModel>(true)
                .ContinueWith((a) => _setupService.GetSystemMessagesAsync());


        }

        /// <summary>
        /// Builds a string map of the current user's email, name, language and id, with several
        /// keys left as empty strings, and raises UserLogged with it. Any exception while building
        /// it or in a handler goes to DiagnosticsHelper, so the success flow still navigates.
        /// </summary>
        private void SetPendoVisitor()
        {
            try
            {
                var user = new Dictionary<string, string>
                {
                    { "VisitorID", SetEnvironmentToString(NavigationService.CurrentUser?.Email) },
                    { "email", NavigationService.CurrentUser?.Email },
                    { "full_name",NavigationService.CurrentUser?.FullName },
                    { "language", NavigationService.CurrentUser?.User?.Details?.Language },
                    { "user_id",  NavigationService.CurrentUser?.User?.Id.ToString() },
                    { "productType", String.Empty },
                    { "state", String.Empty },
                    { "country", String.Empty },
                    { "dairyRole", String.Empty },
                };

                UserLogged?.Invoke(this, user);


            }
            catch (Exception e)
            {
                DiagnosticsHelper.Instance?.ProcessException(e);
            }

        }

        /// <summary>
        /// Literal backslash-n sequences in the localized text become platform newlines; clearing
        /// IsBusy lets the user try again.
        /// </summary>
        private void OnPinValidationFailed()
        {
            ErrorMessage = LocalizedResources.Credential_Pin_Invalid.Replace(@"\n", Environment.NewLine);
            IsBusy = false;
        }

        private async Task BackCommandExecuteAsync()
        {
            // Leaving the confirmation screen keeps the current cultures; otherwise both defaults
            // are set to the device language, or to null when it is unknown, which in .NET
            // restores the system default.
            if (CurrentStage != Stage.ConfirmNewPin)
            {
                CultureInfo.DefaultThreadCurrentCulture = _deviceLanguage != null ? CultureInfo.CreateSpecificCulture(_deviceLanguage) : null;
                CultureInfo.DefaultThreadCurrentUICulture = _deviceLanguage != null ? CultureInfo.CreateSpecificCulture(_deviceLanguage) : null;
            }

            await NavigationService.Navigation.Close(this).ConfigureAwait(false);
        }

        private async Task ConfirmPinCommandExecuteAsync()
        {
            // Clearing first raises ErrorStateChanged with an empty string, so a stale error is
            // hidden while the PIN is checked.
            ErrorMessage = string.Empty;
            IsBusy = true;

            switch (CurrentStage)
            {
                case Stage.NewPin:
                    // Opens a new PinViewModel carrying the typed PIN as FirstPin; its stage comes
                    // from that FirstPin in Prepare. IsBusy stays true here until ViewAppearing
                    // resets it when this screen shows again.
                    await NavigationService.Navigation.Navigate<PinViewModel, NavigationParameters>(
                        new NavigationParameters
                        {
                            FirstPin = PinCode,
                            Password = _password,
                            User = _currentUser
                        },
                        new MvxBundle { Data = { { nameof(CurrentStage), nameof(Stage.ConfirmNewPin) } } });
                    break;
                case Stage.ConfirmNewPin:
                    // Compared as exact strings; on a mismatch the screen stays on ConfirmNewPin
                    // so the user can type again.
                    if (_previousPin == PinCode)
                    {
                        SetPin();
                    }
                    else
                    {
                        ErrorMessage = LocalizedResources.Credential_Pin_NotMatch;
                        IsBusy = false;
                    }

                    break;
                default: // should be done only for old users
                    // Existing users have their PIN checked by LoginAsync with false; only a true
                    // result starts the success flow.
                    var loginSuccessful = await _authenticationService.LoginAsync(_currentUser, PinCode, false);
                    if (loginSuccessful) // pin is the valid one
                    {
                        Task.Run(OnPinValidationSucceeded).UnwrapExceptionOnMainThread(AsyncDispatcher);
                    }
                    else
                    {
                        OnPinValidationFailed();
                    }

                    break;
            }
        }

        /// <summary>
        /// Stores the PIN together with the user and password, then starts the success flow;
        /// because the password came through, IsNewUser is true and initial data is fetched.
        /// </summary>
        private void SetPin()
        {
            // pin accepted
            _authenticationService.SetPin(_currentUser, PinCode, _password);
            Task.Run(OnPinValidationSucceeded).UnwrapExceptionOnMainThread(AsyncDispatcher);
        }
    }
}
