/*
 * Asks the authentication service to start a password reset for the entered email. Before the
 * request, the email is checked and a validation message is set if the check fails. The bool
 * result chooses between a success screen and an error screen, both given their title, text and
 * back label. IsBusy is set for the request and cleared afterwards, and again whenever the view
 * reappears.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Api.Client;
using Dranovex.Api.Shared;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class ForgotPasswordViewModel : MvxViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IAuthenticationService _authenticationService;
        private bool _isBusy;
        /// <summary>
        /// Set only when validation fails; nothing in this class clears it after a later valid
        /// entry.
        /// </summary>
        private string _validationMessage;
        private string _email;
        
        public ForgotPasswordViewModel(IMorpheusNavigationService navigationService, IAuthenticationService authenticationService)
        {
            _navigationService = navigationService;
            _authenticationService = authenticationService;
            
            CancelCommand = new MvxAsyncCommand(CancelCommandExecute);
            ForgotPasswordCommand = new MvxAsyncCommand(ForgotPasswordCommandExecute);
        }
        
        public ICommand CancelCommand { get; }
        
        public ICommand ForgotPasswordCommand { get; }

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

        /// <summary>
        /// Clears the busy flag every time the view shows, for example when coming back from the
        /// success or error screen.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            IsBusy = false;
        }

        private async Task CancelCommandExecute()
        {
            await _navigationService.Navigation.Close(this);
        }
        
        /// <summary>
        /// Stops at validation, then awaits the request and the navigation to the result screen
        /// before clearing IsBusy.
        /// </summary>
        private async Task ForgotPasswordCommandExecute()
        {
            if (!IsEmailValid())
                return;
            
            IsBusy = true;
            // True sends the user to the success screen, false to the error screen.
            var isSuccessResult = await _authenticationService.RequestForgotPasswordAsync(Email);

            if (isSuccessResult)
            {
                InfoViewModel.Parameters paramsSuccess = new InfoViewModel.Parameters()
                {
                    Title = LocalizedResources.Credential_ForgotPassword_SuccessTitle,
                    Description = string.Format(LocalizedResources.Credential_ForgotPassword_SuccessDescription, Email),
                    BackText = LocalizedResources.Credential_GoToLogin
                };
                await _navigationService.Navigation.Navigate<InfoSuccessViewModel, InfoViewModel.Parameters>(paramsSuccess);
            }
            else
            {
                InfoViewModel.Parameters paramsError = new InfoViewModel.Parameters()
                {
                    Title = LocalizedResources.Credential_ForgotPassword_ErrorTitle,
                    Description = LocalizedResources.Credential_ForgotPassword_ErrorDescription,
                    BackText = LocalizedResources.Credential_BackToPreviousScreen
                };
                await _navigationService.Navigation.Navigate<InfoErrorViewModel, InfoViewModel.Parameters>(paramsError);
            }
            
            // Reached only after the result screen's navigation task completes.
            IsBusy = false;
        }
        
        /// <summary>
        /// Null or "" gives the empty-email message. Any other text, including "  ", goes to
        /// EmailHelper, and a rejection there gives the invalid-email message. Returns true only
        /// when no message was set.
        /// </summary>
        private bool IsEmailValid()
        {
            if (string.IsNullOrEmpty(Email))
                ValidationMessage = LocalizedResources.Credential_EmailEmpty;
            else if (!EmailHelper.EmailIsValid(Email))
                ValidationMessage = LocalizedResources.Credential_EmailInvalid;
            else
                return true;

            return false;
        }
    }
}
