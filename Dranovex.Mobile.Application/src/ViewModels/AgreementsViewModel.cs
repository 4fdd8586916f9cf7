/*
 * Runs a two-step agreement screen over a single HTML content property. Initialize loads the user
 * agreement plus privacy policy for step one and the terms and conditions for step two. The
 * confirm command for each step is enabled only while its checkboxes are ticked, and the checkbox
 * setters re-raise CanExecuteChanged to keep that current. Confirming step one swaps in the terms,
 * and confirming step two sends all three flags to the service and closes the screen. Declining,
 * once the user confirms it in a dialog, logs out and goes to the authentication screen.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Dranovex.Api.Client;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class AgreementsViewModel : BaseViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IAuthenticationService _authenticationService;
        private readonly IAgreementService _agreementService;

        /// <summary>
        /// Step-one HTML, built once in Initialize and restored by BackToEulaCommand.
        /// </summary>
        private string agreementsHtmlToShow;
        /// <summary>
        /// Step-two HTML, kept as an empty string when the service returns null.
        /// </summary>
        private string termsAndConditionsHtmlToShow;

        private string _agreementsContent;

        private bool _isEusaAccepted;
        private bool _isPrivacyPolicyAccepted;
        private bool _isTacaAccepted;
        private bool _showTacaAgreements;

        public AgreementsViewModel(
            IMorpheusNavigationService navigationService,
            IAuthenticationService authenticationService,
            IAgreementService agreementService)
        {
            _navigationService = navigationService;
            _authenticationService = authenticationService;
            _agreementService = agreementService;
            APIClientService = agreementService;

            CancelCommand = new MvxAsyncCommand(CancelCommandExecuteAsync);
            BackToEulaCommand = new MvxAsyncCommand(BackToEulaCommandExecuteAsync);

            // Both confirm commands take can-execute predicates that read the checkbox properties,
            // so buttons bound to them stay disabled until the required boxes are ticked.
            ConfirmEulaCommand = new MvxAsyncCommand(ConfirmEulaCommandExecuteAsync, ConfirmEulaCommandCanExecuteAsync);
            ConfirmTacaCommand = new MvxAsyncCommand(ConfirmTacaCommandExecuteAsync, ConfirmTacaCommandCanExecuteAsync);
        }

        public System.Windows.Input.ICommand BackToEulaCommand { get; }

        public System.Windows.Input.ICommand CancelCommand { get; }

        public MvvmCross.Commands.IMvxCommand ConfirmTacaCommand { get; }

        public MvvmCross.Commands.IMvxCommand ConfirmEulaCommand { get; }

        public string AgreementsContent
        {
            get => _agreementsContent;
            set
            {
                _agreementsContent = value;
                RaisePropertyChanged(() => AgreementsContent);
            }
        }

        public bool IsEusaAccepted
        {
            get => _isEusaAccepted;
            set
            {
                _isEusaAccepted = value;
                RaisePropertyChanged(() => IsEusaAccepted);
                // Changing either step-one checkbox re-evaluates ConfirmEulaCommand, which needs
                // both to be true.
                ConfirmEulaCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsPrivacyPolicyAccepted
        {
            get => _isPrivacyPolicyAccepted;
            set
            {
                _isPrivacyPolicyAccepted = value;
                RaisePropertyChanged(() => IsPrivacyPolicyAccepted);
                ConfirmEulaCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsTacaAccepted
        {
            get => _isTacaAccepted;
            set
            {
                _isTacaAccepted = value;
                RaisePropertyChanged(() => IsTacaAccepted);
                ConfirmTacaCommand.RaiseCanExecuteChanged();
            }
        }

        public bool ShowTacaAgreements
        {
            get => _showTacaAgreements;
            set
            {
                _showTacaAgreements = value;
                RaisePropertyChanged(() => ShowTacaAgreements);
                ConfirmEulaCommand.RaiseCanExecuteChanged();
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            var agreementsHtml = await GetAgreementsAsync();
            // Headings are put before the fetched HTML; with fetched parts "<p>A</p>" and
            // "<p>B</p>" the result is "<h1>title</h1> <p>subtitle</p> <p>A</p><p>B</p>".
            agreementsHtmlToShow = @"<h1>" + LocalizedResources.EUSA_Content_Title + "</h1> <p>" + LocalizedResources.EUSA_Content_Subtitle + @"</p> " + agreementsHtml;

            var tacaAgreementsHtml = await GetTermsAndConditionsAsync();
            termsAndConditionsHtmlToShow = tacaAgreementsHtml ?? string.Empty;

            // Step one is shown first; ShowTacaAgreements keeps its default of false.
            AgreementsContent = agreementsHtmlToShow;
        }

        private async Task CancelCommandExecuteAsync()
        {
            var declineDialogParameters = new MorpheusDialogParameters
            {
                Title = LocalizedResources.EUSA_Decline_Title,
                Description = LocalizedResources.EUSA_Decline_Subtitle,
                PrimaryActionText = LocalizedResources.EUSA_Decline_Cancel.ToUpper(),
                SecondaryActionText = LocalizedResources.EUSA_Decline_Confirm.ToUpper()
            };

            var dialogAction = await _navigationService.Navigation
                .Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(declineDialogParameters);

            // Only the confirm button (secondary action) declines; cancelling the dialog leaves
            // the user on the agreements screen.
            if (dialogAction == MorpheusDialogViewModel.UserAction.SecondaryAction)
                await OnTermsDeclined();
        }

        /// <summary>
        /// Returns to step one without clearing any checkbox, so earlier choices are kept.
        /// </summary>
        private async Task BackToEulaCommandExecuteAsync()
        {
            AgreementsContent = agreementsHtmlToShow;
            ShowTacaAgreements = false;
        }

        private async Task OnTermsDeclined()
        {
            // Logout is awaited before navigating, so the authentication screen opens after the
            // session has ended.
            await _authenticationService.LogoutAsync();
            await MvxNavigationServiceExtensions.Navigate<AuthenticationViewModel>(_navigationService.Navigation, true);
        }

        private bool ConfirmEulaCommandCanExecuteAsync()
        {
            return IsEusaAccepted && IsPrivacyPolicyAccepted;
        }

        /// <summary>
        /// Swaps the shown HTML to the terms and switches the view to step two.
        /// </summary>
        private async Task ConfirmEulaCommandExecuteAsync()
        {
            AgreementsContent = termsAndConditionsHtmlToShow;
            ShowTacaAgreements = true;
        }

        private bool ConfirmTacaCommandCanExecuteAsync()
        {
            return IsTacaAccepted;
        }

        private async Task ConfirmTacaCommandExecuteAsync()
        {
            await _agreementService.AcceptUserAgreementAsync(
                IsEusaAccepted,
                IsPrivacyPolicyAccepted,
                IsTacaAccepted);

            // The screen closes only after the acceptance call completes; if that call throws,
            // Close is never reached.
            await _navigationService.Navigation.Close(this);
        }

        private async Task<string> GetAgreementsAsync()
        {
            var userAgreement = await RunSafe(() => _agreementService.GetUserAgreementAsync());
            var privatePolicy = await RunSafe(() => _agreementService.GetPrivacyPolicyAsync());
            // User agreement comes first, then privacy policy; in C# a null part joins as an empty
            // string, so the result is never null.
            return userAgreement + privatePolicy;
        }

        private async Task<string> GetTermsAndConditionsAsync()
        {
            var tacaAgreement = await RunSafe(() => _agreementService.GetTermsAndConditionsAsync());
            return tacaAgreement;
        }
    }
}
