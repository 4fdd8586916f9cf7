/*
 * User action that removes the current user's access to one dairy. AskForConfirmation checks the
 * network and shows a dialog, returning true only for the "yes, quit" answer. Execute logs the
 * action, removes the access through the user service, clears stored task filters and grid
 * options, and then runs the optional PostExecute command. CanExecute allows the action only when
 * the dairy's access status is connected.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Domain.Services;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class LeaveDairyAction : IUserAction<DairySummaryViewModel>
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly ISessionManager _sessionManager;
        private readonly INetworkHelper _networkHelper;
        private readonly IUserService _userService;

        public LeaveDairyAction(
            IMorpheusNavigationService navigationService,
            ISessionManager sessionManager,
            INetworkHelper networkHelper,
            IUserService userService)
        {
            _navigationService = navigationService;
            _sessionManager = sessionManager;
            _networkHelper = networkHelper;
            _userService = userService;
        }

        public bool RequiresConfirmation => true;

        /// <summary>
        /// Optional follow-up command set by the caller; Execute runs it last and skips it when it
        /// is null.
        /// </summary>
        public IMvxAsyncCommand PostExecute { get; set; }

        public IMvxAsyncCommand<DairySummaryViewModel> PostExecuteArgs { get; set; }

        /// <summary>
        /// Dairies whose access status is not connected cannot be left; a null argument throws.
        /// </summary>
        public bool CanExecute(DairySummaryViewModel dairySummaryViewModel) => dairySummaryViewModel.AccessStatus.IsConnected;

        public async Task Execute(DairySummaryViewModel dairySummaryViewModel)
        {
            // Writes a trace-level log entry with the dairy name and id before the access is
            // removed.
            _navigationService.FirebaseTracker.AddLog($"Leaving dairy - Dairy Name {dairySummaryViewModel.Summary.Name} - Dairy Id: {dairySummaryViewModel.Summary.Id}", PriorityLevel.Trace, Tags.Trace);
            await _userService.RemoveMyDairyAccessAsync(dairySummaryViewModel.Summary.Id);
            // Runs only after the removal completes. If RemoveMyDairyAccessAsync throws, filters
            // and grid options stay as they are and PostExecute does not run.
            _navigationService.ClearOpenTaskFilters();
            _navigationService.ClearGridListViewOptions();

            if (PostExecute != null)
                await PostExecute.ExecuteAsync();
        }

        public async Task<bool> AskForConfirmation(DairySummaryViewModel dairySummaryViewModel)
        {
            // When offline this returns false, which the caller gets just as if the user had
            // declined.
            if (!_networkHelper.CheckConnection())
                return false;

            // string.Format inserts the dairy name into the localized title.
            var dialogParams = new MorpheusDialogParameters
            {
                Title = string.Format(LocalizedResources.LeaveDairy_Title, dairySummaryViewModel.Summary.Name),
                Description = LocalizedResources.LeaveDairy_Description,
                PrimaryActionText = LocalizedResources.Misc_No,
                SecondaryActionText = LocalizedResources.Misc_YesQuit
            };

            // "No" is the primary action and "yes, quit" the secondary one. Only SecondaryAction
            // counts as confirmation; any other result returns false.
            return await _navigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParams) ==
                   MorpheusDialogViewModel.UserAction.SecondaryAction;
        }
    }
}
