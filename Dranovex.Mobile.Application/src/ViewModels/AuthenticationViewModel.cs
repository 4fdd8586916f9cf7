/*
 * Hosts the authentication pages as a set of tabs given by their view-model types and picks where
 * the user lands. Prepare switches to the login tab when arriving from sign-up. Initialize also
 * opens the login tab when no users are stored; otherwise it looks up the last logged-in user. If
 * that user's PIN entry is still current, it stores the user in the session and navigation
 * services, applies the user's language and opens the PIN screen with the saved credentials.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class AuthenticationViewModel : MorpheusPageViewModel<bool>
    {

        private readonly IUserService _userService;
        private readonly ISessionManager _sessionManager;
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IAuthenticationService _authenticationService;

        public AuthenticationViewModel(IList<Type> tabs,
            IUserService usersService,
            ISessionManager sessionManager,
            IMorpheusNavigationService navigationService,
            IAuthenticationService authenticationService)
        {
            _userService = usersService;
            _sessionManager = sessionManager;
            _navigationService = navigationService;
            _authenticationService = authenticationService;
            // The tab types are copied into an observable collection; IndexOf returns -1 when
            // LoginViewModel is not among them.
            PageTypes = new ObservableCollection<Type>(tabs);
        }

        /// <summary>
        /// In MvvmCross, Prepare runs before Initialize, so Initialize can still change the page
        /// chosen here.
        /// </summary>
        public override void Prepare(bool fromSignUp)
        {
            if (fromSignUp)
            {
                CurrentPageIndex = PageTypes.IndexOf(typeof(LoginViewModel));
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            if (!_userService.GetUsers().Any())
            {
                CurrentPageIndex = PageTypes.IndexOf(typeof(LoginViewModel));
            }
            else
            {
                await CheckLastLoggedInUser();
            }
        }

        private async Task CheckLastLoggedInUser()
        {
            var user = _userService.GetLastLoggedInUser();
            // With no last user, or a PIN entry that is no longer current, nothing is navigated
            // and the default page stays selected.
            if (user == null || !user.Settings.IsPinEntryCurrent())
            {
                return;
            }

            // Session and navigation services get the user before the PIN screen opens, so code
            // that runs after it can read the current user.
            _sessionManager.CurrentUser = user;
            _navigationService.CurrentUser = new UserViewModel(user);
            var navigationParameters = new PinViewModel.NavigationParameters
            {
                User = user,
                Password = _userService.GetPwd(user, user.Settings.Pin)
            };

            CultureInfo.CurrentCulture.SetSpecificCulture(user.Details.Language);
            await _navigationService.Navigation.Navigate<PinViewModel, PinViewModel.NavigationParameters>(navigationParameters);
        }
    }
}
