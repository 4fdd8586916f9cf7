/*
 * Undoes a finished worklist entry for one animal. It sits behind a confirmation dialog.
 * CanExecute offers the undo only for certain statuses. RequiresConfirmation is always true, and
 * AskForConfirmation returns true only when the user picks Yes. Execute deletes the stored changes
 * for the current dairy, worklist and cow through the worklist service, then runs the optional
 * PostExecuteArgs command with the same view model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class WorklistUndoDoneAction : IUserAction<WorklistAnimalViewModel>
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IWorklistService _worklistService;

        public WorklistUndoDoneAction(IMorpheusNavigationService navigationService,
            IWorklistService worklistService)
        {
            _navigationService = navigationService;
            _worklistService = worklistService;
        }

        public bool RequiresConfirmation => true;
        public IMvxAsyncCommand<WorklistAnimalViewModel> PostExecuteArgs { get; set; }
        public IMvxAsyncCommand PostExecute { get; set; }

        public bool CanExecute(WorklistAnimalViewModel viewModel)
        {
            // Undo is offered only for Closed, DeleteAndEdit and Open; a null status or any other
            // value gives false.
            var statuswhereUndoIsEnabled = new List<ChangeStatus>
                { ChangeStatus.Closed, ChangeStatus.DeleteAndEdit, ChangeStatus.Open};
            return viewModel.Status.HasValue && (statuswhereUndoIsEnabled.Contains(viewModel.Status.Value));
        }

        public async Task Execute(WorklistAnimalViewModel viewModel)
        {
            if (viewModel != null)
            {
                // A null Status also enters here, since null compares unequal to Open; an Open
                // entry skips the open-change deletion.
                if (viewModel?.Status != ChangeStatus.Open)
                {
                    // Each .Value throws InvalidOperationException if WorklistId or the cow's
                    // DairyCowId is null.
                    await _worklistService.DeleteOpenWorklistChange(_navigationService.CurrentDairy.Model.Id,
                        (viewModel?.WorklistId).Value, (viewModel?.WorklistCow?.DairyCowId).Value);
                }
                // The queued change is removed whatever the status.
                _worklistService.DeleteQueuedWorklistChange(_navigationService.CurrentDairy.Model.Id,
                    (viewModel?.WorklistId).Value, (viewModel?.WorklistCow?.DairyCowId).Value);

                // PostExecuteArgs runs only when set; PostExecute is not run here.
                if (PostExecuteArgs != null)
                    await PostExecuteArgs.ExecuteAsync(viewModel);
            }
        }

        /// <summary>
        /// A null view model returns false without showing a dialog.
        /// </summary>
        public async Task<bool> AskForConfirmation(WorklistAnimalViewModel viewModel)
        {
            if (viewModel != null)
            {
                // No is the primary button and Yes the secondary, which is also the preferred
                // action.
                var dialogParams = new MorpheusDialogParameters
                {
                    Title = LocalizedResources.Worklist_Undo,
                    Description = string.Format(LocalizedResources.Worklist_Undo_Description, viewModel?.DisplayIdenfityNumber),
                    PrimaryActionText = LocalizedResources.Misc_No,
                    SecondaryActionText = LocalizedResources.Misc_Yes,
                    PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
                };
                // Only a SecondaryAction result, the Yes button, counts as confirmation; any other
                // result returns false.
                return await _navigationService.Navigation.Navigate<
                           MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>
                           (dialogParams) == MorpheusDialogViewModel.UserAction.SecondaryAction;
            }
            else
                return false;
        }
    }
}
