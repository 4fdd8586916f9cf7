/*
 * Provides the success variant of the info screen, whose only command leaves for the
 * authentication screen rather than closing.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class InfoSuccessViewModel : InfoViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;

        public InfoSuccessViewModel(IMorpheusNavigationService navigationService)
            : base(navigationService)
        {
            _navigationService = navigationService;

            BackCommand = new MvxAsyncCommand(BackCommandExecute);
        }

        public ICommand BackCommand { get; }

        /// <summary>
        /// Navigates forward with true as the AuthenticationViewModel parameter instead of closing
        /// this view model.
        /// </summary>
        private async Task BackCommandExecute() => await _navigationService.Navigation.Navigate<AuthenticationViewModel, bool>(true);
    }
}
