/*
 * Sends a worklist's queued changes for processing as an action on the worklist landing screen.
 * The action is enabled only while the view model reports pending changes. Before it runs, it
 * checks the network connection and asks the user to confirm through a Yes/No dialog. It then
 * processes the change queue for the current user and closes the worklist's open changes.
 */
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public class ProcessWorklistAction : IUserAction<WorklistLandingViewModel>
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly ISessionManager _sessionManager;
        private readonly INetworkHelper _networkHelper;
        private readonly IWorklistService _worklistService;

        public ProcessWorklistAction( IMorpheusNavigationService navigationService,
                                      ISessionManager sessionManager,
                                      INetworkHelper networkHelper,
                                      IWorklistService worklistService)
        {
            _navigationService = navigationService;
            _sessionManager = sessionManager;
            _networkHelper = networkHelper;
            _worklistService = worklistService;
        }

        public bool RequiresConfirmation => true;
        public IMvxAsyncCommand<WorklistLandingViewModel> PostExecuteArgs { get; set; }
        public IMvxAsyncCommand PostExecute { get; set; }

        /// <summary>
        /// The parameter is dereferenced directly, so a null view model throws here rather than
        /// returning false.
        /// </summary>
        public bool CanExecute(WorklistLandingViewModel parameter) => parameter.HasChangesToBeProcessed;

        public async Task Execute(WorklistLandingViewModel vm)
        {
            // Processing is awaited first, so closing open changes starts only after the queue
            // call has finished.
            await vm.RunSafe(() => _worklistService.ProcessChangeQueue(vm.DairyId, vm.Worklist.Id, _navigationService.CurrentUser.User.Id, true));

            await _worklistService.CloseOpenWorklistChanges(vm.DairyId, vm.Worklist.Id);
        }

        public async Task<bool> AskForConfirmation(WorklistLandingViewModel parameter)
        {
            // If the connection check fails, this returns false without showing the dialog.
            if (!_networkHelper.CheckConnection(true, false)) return false;

            // Yes is placed as the secondary action and is also the preferred one, so confirming
            // means choosing the secondary button.
            var dialogParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Worklist_Process_My_Changes_Question,
                Description = LocalizedResources.Worklist_Process_My_Changes_Description,
                PrimaryActionText = LocalizedResources.Misc_No,
                SecondaryActionText = LocalizedResources.Misc_Yes,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
            };

            MorpheusDialogViewModel.UserAction userAction =
                await _navigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParams);

            // Any result other than the secondary action, including No, counts as not confirmed.
            return userAction == MorpheusDialogViewModel.UserAction.SecondaryAction;
        }
    }
}
