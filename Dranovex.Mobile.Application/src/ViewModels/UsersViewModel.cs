/*
 * Lists previously logged-in users as a paged view and, when one is chosen, applies that user's
 * language and navigates to the PIN page for them.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using MvvmCross.Commands;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class UsersViewModel : BaseViewModel, IExtendedMvxPagedViewModel
    {
        public UsersViewModel(
            IMorpheusNavigationService navigationService,
            IAuthenticationService authenticationService)
        {
            NavigationService = navigationService;
            SelectUserCommand = new MvxAsyncCommand<UserViewModel>(SelectUserAsync);
            // Users whose encrypted password is null or empty are dropped; each wrapper is built
            // before the filter, so its static formats are set even for users that are dropped.
            Users = authenticationService.GetPreviouslyLoggedInUsers()
                .Select(u => new UserViewModel(u)).Where(u => u.User.EncryptedPassword?.Length > 0).ToList();
        }

        public string PagedViewId => Title;
        public string Title => LocalizedResources.Credential_Users;
        public IList<UserViewModel> Users { get; }
        public IMvxCommand<UserViewModel> SelectUserCommand { get; }

        public async Task SelectUserAsync(UserViewModel user)
        {
            // Password stays at its default; only the User is handed to the PIN page.
            var navigationParameters = new PinViewModel.NavigationParameters
            {
                User = user.User,
                Password = default
            };
            // Called with the user's Language before navigation, so it has run by the time the PIN
            // page is created.
            CultureInfo.CurrentCulture.SetSpecificCulture(user.Details.Language);

            await NavigationService.Navigation.Navigate<PinViewModel, PinViewModel.NavigationParameters>(navigationParameters);
        }
    }
}
