/*
 * Collects free-text feedback and posts it with the current dairy id, platform and app version.
 * The send command is enabled only while Comments holds non-whitespace text, and this is checked
 * again on every edit. Sending runs on a background task that returns early when busy, offline or
 * empty. It then shows a result dialog and closes this screen. Other commands open the configured
 * help page or close the screen.
 */
using System;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class FeedbackViewModel : MvxViewModel, ICanBeBusy
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IUserFeedbackService _userFeedbackService;
        private readonly RuntimeInformation _runtimeInformation;
        private readonly INetworkHelper _networkHelper;
        /// <summary>
        /// Taken once at construction from the current dairy summary; null when none is selected,
        /// and feedback is then posted with a null id.
        /// </summary>
        private ulong? _dairyId;
        private bool _isBusy;
        private string _comments;
        
        public FeedbackViewModel(IMorpheusNavigationService navigationService, IUserFeedbackService userFeedbackService, RuntimeInformation runtimeInformation, INetworkHelper networkHelper)
        {
            _navigationService = navigationService;
            _userFeedbackService = userFeedbackService;
            _runtimeInformation = runtimeInformation;
            _networkHelper = networkHelper;
            _dairyId = _navigationService.CurrentDairySummary?.Id;
            // A synchronous command whose execute only starts a background task and returns at
            // once.
            SendCommentsCommand = new MvxCommand(SendCommentsExecuteAsync, SendCommentsCanExecuteAsync);
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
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

        #region Commands
        public IMvxCommand SendCommentsCommand { get; }

        public ICommand BackCommand { get; }
        
        public ICommand GoToHelpDocumentationCommand { get; }
        
        #endregion
        
        public string Comments
        {
            get => _comments;
            set
            {
                _comments = value;
                RaisePropertyChanged(nameof(Comments));
                // Makes the send button follow the text, e.g. "   " disables it and "ok" enables
                // it.
                SendCommentsCommand.RaiseCanExecuteChanged();
            }  
        }

        #region CommandsExecute
        
        private bool SendCommentsCanExecuteAsync()
        {
            return !string.IsNullOrWhiteSpace(Comments);
        }
        
        private void SendCommentsExecuteAsync()
        {
            _ = System.Threading.Tasks.Task.Run(async () =>
            {
                // A send already marked busy makes this one return without posting.
                if (IsBusy)
                    return;

                using (new BusyAction(this))
                {
                    if (!_networkHelper.CheckConnection(true))
                        return;

                    // Checked again because the text may have changed between enabling the command
                    // and this task running.
                    if (string.IsNullOrWhiteSpace(Comments))
                        return;

                    // The returned bool only picks the message; the dialog title is the same for
                    // success and failure.
                    var resultFeedback = await _userFeedbackService.PostFeedbackAsync(_dairyId, _runtimeInformation.Platform.ToString(), _runtimeInformation.Version, Comments);
                    MorpheusDialogParameters dialogParameters = new MorpheusDialogParameters
                    {
                        Title = LocalizedResources.Feedback_Sent_Title,
                        Description = resultFeedback ? LocalizedResources.Feedback_Sent_Message : LocalizedResources.Feedback_NotSent_Message,
                        PrimaryActionText = string.Empty,
                        SecondaryActionText = LocalizedResources.Misc_Ok
                    };
                    
                    await _navigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters,
                        MorpheusDialogViewModel.UserAction>(dialogParameters);
                    
                    // The screen closes only after the dialog navigation task has completed,
                    // followed by a 100 ms pause.
                    await System.Threading.Tasks.Task.Delay(100);
                    await _navigationService.Navigation.Close(this);
                }
            });
        }

        private async System.Threading.Tasks.Task GoToHelpDocumentationCommandExecuteAsync()
        {
            if (!_networkHelper.CheckConnection(true))
                return;
            
            // Skipped when offline; a null or malformed configured URL makes the Uri constructor
            // throw.
            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation));
        }
        
        private async System.Threading.Tasks.Task BackCommandExecuteAsync()
        {
            await _navigationService.Navigation.Close(this);
        }
        #endregion
    }
}
