/*
 * Implements IUserAction for one event row. RequiresConfirmation says a confirmation is needed,
 * AskForConfirmation shows a two-button dialog and reports the choice, and Execute does the
 * removal and then runs the optional follow-up commands. The removal reads the current dairy and
 * user from the navigation service, so both must be set when Execute runs.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    /// <summary>
    /// Takes one animal's event back out of a batch entry after the user confirms: its queued,
    /// not yet sent change is removed, then PostExecuteArgs lets the screen drop the row.
    /// </summary>
    public class EventUndoAction : IUserAction<EventItemChangeViewModel>
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IBatchEntryService _batchEntryService;

        public EventUndoAction(IMorpheusNavigationService navigationService, IBatchEntryService batchEntryService,
            IWorklistService worklistService, IDairyService dairyService, IHerdService herdService, INetworkHelper networkHelper)
        {
            _navigationService = navigationService;
            _batchEntryService = batchEntryService;
        }

        public bool RequiresConfirmation => true;
        public IMvxAsyncCommand PostExecute { get; set; }
        public IMvxAsyncCommand<EventItemChangeViewModel> PostExecuteArgs { get; set; }

        public bool CanExecute(EventItemChangeViewModel parameter) => parameter != null;

        public async Task Execute(EventItemChangeViewModel eventItem)
        {
            // A null item does nothing, and no follow-up command runs.
            if (eventItem == null) return;
            // The change is found by cow id and event code within the current dairy and user.
            _batchEntryService.RemoveEventChange(eventItem.DairyCowId, eventItem.EventCode,
                _navigationService.CurrentDairySummary.Id, _navigationService.CurrentUser.User.Id);
            // PostExecuteArgs runs with the item before PostExecute; each is awaited and runs only
            // when set.
            if (PostExecuteArgs != null)
                await PostExecuteArgs.ExecuteAsync(eventItem);
            if (PostExecute != null)
                await PostExecute.ExecuteAsync();
        }

        public async Task<bool> AskForConfirmation(EventItemChangeViewModel eventItem)
        {
            // The primary button is the "No" answer; the remove button is the secondary and
            // preferred action.
            var dialogParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Event_Entry_Bred_Remove_Action,
                Description = LocalizedResources.Event_Entry_Bred_Undo_Description,
                PrimaryActionText = LocalizedResources.Misc_No,
                SecondaryActionText = LocalizedResources.Event_Entry_Bred_Remove_Action,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
            };
            // Only the secondary choice confirms; any other result of the dialog gives false.
            return await _navigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParams)
                   == MorpheusDialogViewModel.UserAction.SecondaryAction;
        }
    }
}
