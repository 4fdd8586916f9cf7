using MvvmCross.Commands;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.Actions.Tasks
{
    public class TaskUndoDoneAction : IUserAction<TaskItemViewModel>
    {
        private readonly IMorpheusNavigationService _navigationService;

        private readonly IProtocolService _protocolService;

        public TaskUndoDoneAction(IMorpheusNavigationService navigationService, IProtocolService protocolService)
        {
            _navigationService = navigationService;
            _protocolService = protocolService;
        }

        public bool RequiresConfirmation => true;

        public IMvxAsyncCommand PostExecute { get; set; }
        public IMvxAsyncCommand<TaskItemViewModel> PostExecuteArgs { get; set; }

        public bool CanExecute(TaskItemViewModel parameter)
        {
            return true;
        }

        public async Task Execute(TaskItemViewModel task)
        {
            task.ProtocolAction.ActionStatus = ActionStatus.ToDo; //Set Back to Open 

            _navigationService.UndoOpenTaskFlow = true; //if third of the item was auto closed then undone to stay open    

            // A null filter means no filter applies, so the task is always added; otherwise it is
            // added only when ApplyFilter accepts it.
            if (_navigationService.OpenTaskFilterTodo == null || _navigationService.OpenTaskFilterTodo.ApplyFilter(task))
                _navigationService.TodoFilteredTask.Add(task);

            // The save is not awaited, so PostExecuteArgs can run before the update finishes, and
            // any exception from the update is not observed here.
            _ = Task.Run(async () => await _protocolService.UpdateProtocolActionAsync(task.ProtocolAction));
            
            // PostExecuteArgs is optional, and PostExecute is never invoked by this method.
            if (PostExecuteArgs != null)
                await PostExecuteArgs.ExecuteAsync(task);
        }

        public async Task<bool> AskForConfirmation(TaskItemViewModel task)
        {
            // No is the primary button and Yes the secondary, so Yes is the secondary action and
            // is also the preferred one.
            var dialogParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Worklist_Undo,
                Description = string.Format(LocalizedResources.Task_Undo_Description, task.CowNumber),
                PrimaryActionText = LocalizedResources.Misc_No,
                SecondaryActionText = LocalizedResources.Misc_Yes,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction

            };
            // Returns true only when the dialog result equals SecondaryAction; any other result
            // gives false.
            return await _navigationService.Navigation.Navigate<
                MorpheusDialogViewModel,
                MorpheusDialogParameters,
                MorpheusDialogViewModel.UserAction>(dialogParams) ==
                MorpheusDialogViewModel.UserAction.SecondaryAction;

        }
    }
}
