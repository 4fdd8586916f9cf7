/*
 * Processes the queued event changes for the current dairy and user after the user confirms.
 * AskForConfirmation first requires a network connection and then shows a yes/no dialog. Execute
 * calls ProcessChangeQueue through the view model's RunSafe, runs the PostExecuteArgs command, and
 * then maps the returned status to either no dialog or an error dialog. CanExecute allows the
 * action only when the view model has changes waiting.
 */
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using NodaTime;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class ProcessEventsAction : IUserAction<EventEntryViewModel>
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly ISessionManager _sessionManager;
        private readonly Helpers.INetworkHelper _networkHelper;
        private readonly IBatchEntryService _batchEntryService;
        private IMorpheusNavigationService morpheusNavigationService;
        private IBatchEntryService batchEntryService;

        public ProcessEventsAction(
            IMorpheusNavigationService navigationService,
            ISessionManager sessionManager,
            INetworkHelper networkHelper,
            IBatchEntryService batchEntryService)
        {
            _navigationService = navigationService;
            _sessionManager = sessionManager;
            _networkHelper = networkHelper;
            _batchEntryService = batchEntryService;
        }

        /// <summary>
        /// This constructor resolves the network helper from the MvvmCross IoC container instead of
        /// taking it as a parameter, and it leaves the session manager null.
        /// </summary>
        public ProcessEventsAction(IMorpheusNavigationService morpheusNavigationService, IBatchEntryService batchEntryService)
        {
            this.morpheusNavigationService = morpheusNavigationService;
            this.batchEntryService = batchEntryService;
            _navigationService = morpheusNavigationService;
            _batchEntryService = batchEntryService;
            _networkHelper = MvvmCross.Mvx.IoCProvider.Resolve<INetworkHelper>();
        }

        public bool RequiresConfirmation => true;

        public IMvxAsyncCommand<EventEntryViewModel> PostExecuteArgs { get; set ; }
        public IMvxAsyncCommand PostExecute { get; set; }

        public bool CanExecute(EventEntryViewModel parameter)
        {
            return parameter.HasChangesToBeProcessed;
        }

        public async Task Execute(EventEntryViewModel parameter)
        {
            var helper = new EventRulesHelper();
            // The result is a pair: Item1 is the status and Item2 is text used in the default case
            // below.
            var result = await parameter.RunSafe(async () =>
            {
                    return await _batchEntryService.ProcessChangeQueue(
                                (int)parameter.EventDefinition.EventCode,
                                _navigationService.CurrentDairySummary.Id,
                                _navigationService.CurrentUser.User.Id);
            });

            // The post-execute command runs before the status is examined, so it runs whether
            // processing succeeded or failed.
            if(PostExecuteArgs != null) {
                    await PostExecuteArgs.ExecuteAsync(parameter);
            }

            switch (result.Item1)
            {
                case ProcessChangesStatus.ProcessChangesReturnedEmpty:
                case ProcessChangesStatus.ProcessHandledOutcomeHasErrors:
                    await ShowProcessMyChangesError(helper.GetErrorMessage(result.Item1.ToString()));
                    return;
                case ProcessChangesStatus.UnexpectedError:
                    await ShowProcessMyChangesError(helper.GetErrorMessage(result.Item1.ToString()));
                    return;
                // A processed or cancelled run ends with no dialog.
                case ProcessChangesStatus.Processed:
                case ProcessChangesStatus.ProcessUnexpectedlyCanceled:
                    return;
                default:
                    // An unlisted status uses the returned text as the error key, or OutcomeIsNull
                    // when that text is null or empty.
                    await ShowProcessMyChangesError(helper.GetErrorMessage(string.IsNullOrEmpty(result.Item2) ? ProcessChangesStatus.OutcomeIsNull.ToString() : result.Item2));
                    return;
            }
		}

        public async Task<bool> AskForConfirmation(EventEntryViewModel parameter)
        {
            // With no connection, this returns false straight away and no dialog is shown.
            if (!_networkHelper.CheckConnection(true, false))
                return false;

            var dialogParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Events_Process_My_Changes_Question,
                Description = LocalizedResources.Events_Process_My_Changes_Description,
                PrimaryActionText = LocalizedResources.Misc_No,
                SecondaryActionText = LocalizedResources.Misc_Yes,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction,
            };

            return await _navigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParams) == MorpheusDialogViewModel.UserAction.SecondaryAction;
        }

        private async Task ShowProcessMyChangesError(string description)
        {
            var dialogParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.An_Error_Occurred,
                Description = description,
                SecondaryActionText = LocalizedResources.Misc_Ok,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
            };

            // The dialog only offers OK, and the user's choice does not change what happens next.
            var result = await _navigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParams);

            bool value =  result == MorpheusDialogViewModel.UserAction.SecondaryAction;
        }
    }
}
