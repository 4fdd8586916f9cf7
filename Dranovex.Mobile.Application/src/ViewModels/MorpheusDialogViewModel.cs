/*
 * Shows a dialog that closes with the user's choice as its result. Each of the three commands
 * records the action taken in SelectedAction, then closes this view model through the navigation
 * service and passes that value back to whoever opened the dialog. Prepare must run before the
 * primary and secondary commands exist, while the back command is ready from construction.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class MorpheusDialogViewModel : MvxViewModel<MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>
    {
        private readonly IMorpheusNavigationService _navigationService;

        public MorpheusDialogViewModel(IMorpheusNavigationService navigationService)
        {
            _navigationService = navigationService;
            // Created here rather than in Prepare, so the back command works even before
            // parameters arrive.
            BackActionCommand  = new MvxAsyncCommand(BackActionCommandExecute);
        }

        public MorpheusDialogParameters Configuration { get; private set; }

        public ICommand PrimaryActionCommand { get; private set; }
        public ICommand SecondaryActionCommand { get; private set; }
        public ICommand BackActionCommand { get; }

        /// <summary>
        /// Stays NotSet until a command runs, and is set before closing so the close result carries
        /// it.
        /// </summary>
        public UserAction SelectedAction { get; private set; }

        public override void Prepare(MorpheusDialogParameters parameter)
        {
            Configuration          = parameter;
            PrimaryActionCommand   = new MvxAsyncCommand(PrimaryActionCommandExecute);
            SecondaryActionCommand = new MvxAsyncCommand(SecondaryActionCommandExecute);
        }

        private async Task PrimaryActionCommandExecute()
        {
            SelectedAction = UserAction.PrimaryAction;
            await CloseAsync();
        }

        private async Task SecondaryActionCommandExecute()
        {
            SelectedAction = UserAction.SecondaryAction;
            await CloseAsync();
        }

        private async Task BackActionCommandExecute()
        {
            SelectedAction = UserAction.BackAction;
            await CloseAsync();
        }

        private async Task CloseAsync()
        {
            await _navigationService.Navigation.Close(this, SelectedAction);
        }

        public enum UserAction
        {
            NotSet,
            BackAction,
            PrimaryAction,
            SecondaryAction
        }
    }
}
