/*
 * Drives the app from start to finish through the one AppFixture that the "app" collection shares.
 * Each test starts the app with Start and waits by polling for named screens or pages. It then
 * sets view-model properties and taps commands through Host, and checks view-model state, the
 * backend Store (users, outbox, feedbacks) and the browser opens recorded by
 * Xamarin.Essentials.Browser. xUnit runs the tests of one collection one at a time, but they share
 * one backend and static lists. So tests compare counts taken before and after a step, and make
 * unique addresses. PinEntry_IsCurrentOnlyWithinThePeriodOfTheSetting starts no app and checks
 * UserSettings alone.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Data.Entities;
using DranovexApi;
using Xunit;

namespace Dranovex.Tests
{
    [Collection("app")]
    public class AccountTests
    {
        private readonly AppFixture _app;

        public AccountTests(AppFixture app) => _app = app;

        // Up to the dairy tabs with their list loaded, so no load of this start runs into the next one.
        private async Task DairyTabsAsync(bool signIn = true)
        {
            // With signIn false the caller must already be signed in on a kept phone, or the
            // dairies page is never reached.
            if (signIn) await _app.SignIn("alice@example.com", "Alice#2024");
            var dairies = (DairiesViewModel)await _app.Page("DairiesViewModel");
            // Until does not throw when its time runs out: after 30 seconds it returns whatever
            // count it last read, so a different number only shows up as a later failure.
            await _app.Until(() => dairies.Dairies.Count, n => n == 3);
        }

        private async Task<UserSettingsViewModel> OpenUserSettingsAsync()
        {
            // Opens the account menu and picks its third entry, which these tests expect to be the
            // user settings screen; the cast fails if another screen appears.
            await _app.Host.Tap("GoToAccountSettingsCommand");
            await _app.Screen("MyAccountMenuViewModel");
            await _app.Host.Tap("SelectMenuItemCommand", "@MenuItems[2]");
            return (UserSettingsViewModel)await _app.Screen("UserSettingsViewModel");
        }

        /// <summary>
        /// Starts with a new phone and signs in, so the PIN period is at its default, Always;
        /// picking the second PinSettingItems entry stores EightHours. Start(newPhone: false) keeps
        /// the settings file and data folder, so the second start reaches the dairy tabs without
        /// signing in or entering the PIN, and the setting reads back as EightHours.
        /// </summary>
        [Fact]
        public async Task PinPeriod_IsKeptAndSparesThePinAtTheNextStart()
        {
            await _app.Start();
            await DairyTabsAsync();
            var settings = await OpenUserSettingsAsync();
            Assert.Equal(PinSettings.Always, settings.SelectedPinSetting);
            await _app.Host.Tap("SelectPinSettingItemCommand", "@PinSettingItems[1]");

            await _app.Start(newPhone: false);
            await DairyTabsAsync(signIn: false);
            Assert.Equal(PinSettings.EightHours, (await OpenUserSettingsAsync()).SelectedPinSetting);
        }

        /// <summary>
        /// Trace: the last PIN entry was 9 hours ago, so under the default period it is not
        /// current; under Daily it is current; under Always even an entry made just now is not;
        /// with an empty Pin no entry is current, even a fresh one under Daily.
        /// </summary>
        [Fact]
        public void PinEntry_IsCurrentOnlyWithinThePeriodOfTheSetting()
        {
            var settings = new UserSettings { Pin = "1234", LatestPinEntry = DateTimeOffset.UtcNow.AddHours(-9) };
            Assert.False(settings.IsPinEntryCurrent());
            settings.PinSetting = PinSettings.Daily;
            Assert.True(settings.IsPinEntryCurrent());
            settings.PinSetting = PinSettings.Always;
            settings.LatestPinEntry = DateTimeOffset.UtcNow;
            Assert.False(settings.IsPinEntryCurrent());
            settings.Pin = "";
            settings.PinSetting = PinSettings.Daily;
            Assert.False(settings.IsPinEntryCurrent());
        }

        /// <summary>
        /// The address is unique for each run (a Guid in N format, 32 hex digits), so signing up
        /// can't collide with a user that an earlier test left in the shared Store.
        /// </summary>
        [Fact]
        public async Task SignUp_KeepsANewAddressAndRefusesAKnownOne()
        {
            var host = await _app.Start();
            await _app.Page("LoginViewModel");
            var email = $"new{Guid.NewGuid():N}@example.com";
            await host.Tap("SignUpCommand");
            await _app.Screen("SignUpViewModel");
            host.Set("Email", email);
            await host.Tap("SignUpCommand");
            Assert.Equal(email, ((SignUpSuccessViewModel)await _app.Screen("SignUpSuccessViewModel")).Email);
            Assert.NotNull(_app.Store.UserByEmail(email));

            // The user count is read only once the sign-up screen is open, so a refused sign-up
            // must leave it unchanged, keep the screen and show the already-registered message.
            await host.Tap("GoToSignUpCommand");
            await _app.Page("LoginViewModel");
            await host.Tap("SignUpCommand");
            var signUp = (SignUpViewModel)await _app.Screen("SignUpViewModel");
            var users = _app.Store.Users.Count;
            host.Set("Email", "alice@example.com");
            await host.Tap("SignUpCommand");
            Assert.Equal(LocalizedResources.Credential_SignUp_EmailAlreadyRegistered, signUp.ValidationMessage);
            Assert.Equal("SignUpViewModel", host.Screen.GetType().Name);
            Assert.Equal(users, _app.Store.Users.Count);
        }

        /// <summary>
        /// An unknown address gets the error screen and no mail in the outbox; the count of
        /// password mails to alice is taken first, because other tests may have mailed her too, and
        /// must rise by exactly one.
        /// </summary>
        [Fact]
        public async Task ForgotPassword_MailsAKnownAddressAndShowsTheErrorForAnUnknownOne()
        {
            var host = await _app.Start();
            await _app.Page("LoginViewModel");
            await host.Tap("ForgotPasswordCommand");
            await _app.Screen("ForgotPasswordViewModel");
            host.Set("Email", "nobody@example.com");
            await host.Tap("ForgotPasswordCommand");
            await _app.Screen("InfoErrorViewModel");
            Assert.DoesNotContain(_app.Store.Outbox, m => m.To == "nobody@example.com");
            await host.Tap("BackCommand");

            await _app.Screen("ForgotPasswordViewModel");
            var mails = _app.Store.Outbox.Count(m => m.To == "alice@example.com" && m.Kind == "password");
            host.Set("Email", "alice@example.com");
            await host.Tap("ForgotPasswordCommand");
            await _app.Screen("InfoSuccessViewModel");
            Assert.Equal(mails + 1, _app.Store.Outbox.Count(m => m.To == "alice@example.com" && m.Kind == "password"));
            await host.Tap("BackCommand");
            await _app.Page("LoginViewModel");
        }

        /// <summary>
        /// Adds a copy of bob under a new Id and address, with an agreement pending. It is added
        /// under a lock on Store, so the Max and the Add see the same list. The test later reads
        /// AgreementPending from this same object, the one placed in Store.Users.
        /// </summary>
        [Fact]
        public async Task Agreements_CancelSignsOutAndAcceptingGoesOnToThePin()
        {
            UserRec user;
            lock (_app.Store)
            {
                user = Store.As<UserRec>(_app.Store.UserByEmail("bob@example.com"));
                user.Id = _app.Store.Users.Max(u => u.Id) + 1;
                user.Email = $"bob{user.Id}@example.com";
                user.AgreementPending = true;
                _app.Store.Users.Add(user);
            }
            var host = await _app.Start();

            async Task<(Task Login, AgreementsViewModel Agreements)> LoginAsync()
            {
                await _app.Page("LoginViewModel");
                host.Set("Email", user.Email);
                host.Set("Password", "Bob#2024");
                // The login tap is not awaited: it stays running while the agreements screen waits
                // for an answer, and its task is returned to be awaited once the agreements are
                // cancelled or accepted.
                var login = host.Tap("LoginCommand");
                var agreements = (AgreementsViewModel)await _app.Screen("AgreementsViewModel");
                // The content is polled until the privacy policy text has loaded, so the checks
                // below don't read a half-filled screen.
                await _app.Until(() => agreements.AgreementsContent, c => c?.Contains("Privacy policy") == true);
                return (login, agreements);
            }

            var (login, agreements) = await LoginAsync();
            Assert.Contains("User agreement", agreements.AgreementsContent);
            // Cancel opens a dialog and its tap finishes only after the dialog's second action is
            // tapped. After that both taps end, the app returns to authentication and the
            // agreement is still pending.
            var cancel = host.Tap("CancelCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await host.Tap("SecondaryActionCommand");
            await cancel;
            await login;
            await _app.Screen("AuthenticationViewModel");
            Assert.True(user.AgreementPending);

            (login, agreements) = await LoginAsync();
            // Confirming the first agreements is disabled until both the EUSA and the privacy
            // policy are accepted. After confirming, the terms and conditions are shown, and
            // accepting them ends the login at the PIN screen with the agreement cleared.
            Assert.False(agreements.ConfirmEulaCommand.CanExecute(null));
            host.Set("IsEusaAccepted", "true");
            host.Set("IsPrivacyPolicyAccepted", "true");
            await host.Tap("ConfirmEulaCommand");
            Assert.Contains("Terms and conditions", agreements.AgreementsContent);
            host.Set("IsTacaAccepted", "true");
            await host.Tap("ConfirmTacaCommand");
            await login;
            await _app.Screen("PinViewModel");
            Assert.False(user.AgreementPending);
        }

        /// <summary>
        /// Browser.Opened is static and shared across tests, so the opens of the help address are
        /// counted before and must grow by two: once from the settings screen and once from the
        /// menu. Setting the switch and tapping its command must keep the setting, which reopening
        /// the settings screen shows.
        /// </summary>
        [Fact]
        public async Task AccountMenu_KeepsAUserSettingAndOpensTheHelpPages()
        {
            var help = new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation);
            await _app.Start();
            await DairyTabsAsync();
            var opened = Xamarin.Essentials.Browser.Opened.Count(u => u == help);
            var settings = await OpenUserSettingsAsync();
            Assert.False(settings.AutoCarePkgSwitchChecked);
            _app.Host.Set("AutoCarePkgSwitchChecked", "true");
            await _app.Host.Tap("ToggleAutoCarePackageCommand");
            await _app.Host.Tap("GoToHelpDocumentationCommand");
            await _app.Host.Tap("BackCommand");
            await _app.Screen("MyAccountMenuViewModel");
            await _app.Host.Tap("GoToHelpDocumentationCommand");
            await _app.Host.Tap("SelectMenuItemCommand", "@MenuItems[2]");
            Assert.True(((UserSettingsViewModel)await _app.Screen("UserSettingsViewModel")).AutoCarePkgSwitchChecked);
            Assert.Equal(opened + 2, Xamarin.Essentials.Browser.Opened.Count(u => u == help));
        }

        [Fact]
        public async Task AccountMenu_SendsFeedbackRefusesAnEmptyOneAndSignsOut()
        {
            await _app.Start();
            await DairyTabsAsync();
            await _app.Host.Tap("GoToAccountSettingsCommand");
            await _app.Screen("MyAccountMenuViewModel");
            await _app.Host.Tap("SelectMenuItemCommand", "@MenuItems[0]");
            var feedback = (FeedbackViewModel)await _app.Screen("FeedbackViewModel");
            var sent = _app.Store.Feedbacks.Count;

            // Whitespace-only comments must leave the send command unable to run; the tap is still
            // made, and the 300 ms wait gives any send time to reach the Store before the count is
            // checked.
            _app.Host.Set("Comments", "   ");
            Assert.False(feedback.SendCommentsCommand.CanExecute(null));
            await _app.Host.Tap("SendCommentsCommand");
            await Task.Delay(300);
            Assert.Equal(sent, _app.Store.Feedbacks.Count);

            _app.Host.Set("Comments", "The herd list is great");
            await _app.Host.Tap("SendCommentsCommand");
            await _app.Screen("MorpheusDialogViewModel");
            // The newest feedback must belong to alice and hold the text sent; the dialog's second
            // action then returns to the account menu, from which signing out leads to
            // authentication.
            var message = _app.Store.Feedbacks.Last();
            Assert.Equal(("alice@example.com", "The herd list is great"), (_app.Store.Users.Single(u => u.Id == message.UserId).Email, message.Message.Content));
            await _app.Host.Tap("SecondaryActionCommand");
            await _app.Screen("MyAccountMenuViewModel");

            await _app.Host.Tap("SignOutCommand");
            await _app.Screen("AuthenticationViewModel");
        }
    }
}
