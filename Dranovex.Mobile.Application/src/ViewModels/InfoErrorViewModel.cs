/*
 * Provides the error variant of the info screen. It adds a command that dials the support number
 * inherited from InfoViewModel and a back command that closes this screen. Title, description and
 * back text come from the base class's Prepare.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class InfoErrorViewModel : InfoViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IPlatformServices _platformServices;

        /// <summary>
        /// The base constructor does not keep the navigation service, so this class stores its own
        /// reference.
        /// </summary>
        public InfoErrorViewModel(IMorpheusNavigationService navigationService, IPlatformServices platformServices)
            : base(navigationService)
        {
            _navigationService = navigationService;
            _platformServices = platformServices;

            CallSupportCommand = new MvxAsyncCommand(CallSupportCommandExecute);
            BackCommand = new MvxAsyncCommand(BackCommandExecute);
        }

        public ICommand CallSupportCommand { get; }

        public ICommand BackCommand { get; }

        /// <summary>
        /// Dials the fixed PhoneNumber defined on InfoViewModel.
        /// </summary>
        private async Task CallSupportCommandExecute() => await _platformServices.MakePhoneCallAsync(PhoneNumber);

        /// <summary>
        /// Closing returns to the previous screen. The success variant instead navigates to
        /// authentication.
        /// </summary>
        private async Task BackCommandExecute() => await _navigationService.Navigation.Close(this);
    }
}
