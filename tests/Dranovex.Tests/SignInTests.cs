/*
 * Runs the sign-in flow through the shared app fixture: starting the app, signing in, listing the
 * account's dairies, refusing bad input, and on a later start choosing a remembered user and
 * unlocking with a PIN.
 */
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.ViewModels;
using Xunit;

namespace Dranovex.Tests
{
    [Collection("app")]
    public class SignInTests
    {
        private readonly AppFixture _app;

        public SignInTests(AppFixture app) => _app = app;

        [Fact]
        public async Task SignIn_SetsAPinAndListsTheUsersDairies()
        {
            var host = await _app.Start();
            Assert.Equal("AuthenticationViewModel", host.Screen.GetType().Name);

            await _app.SignIn("alice@example.com", "Alice#2024");

            var dairies = (DairiesViewModel)await _app.Page("DairiesViewModel");
            // The dairy list fills asynchronously, so the test waits for all three; the names are
            // sorted before comparing, so their display order doesn't matter.
            await _app.Until(() => dairies.Dairies.Count, n => n == 3);
            Assert.Equal(new[] { "Green Valley Farms", "Maple Ridge Dairy", "Sunny Acres Dairy" }, dairies.Dairies.Select(d => d.Summary.Name).OrderBy(n => n).ToArray());
        }

        [Fact]
        public async Task SignIn_RefusesAWrongPasswordAndAnEmptyUserName()
        {
            var host = await _app.Start();
            var login = (LoginViewModel)await _app.Page("LoginViewModel");

            // An empty email is rejected with no wait at all, setting EmailErrorMessage; a wrong
            // password has to go to the server, so that case polls until NetworkErrorMessage is
            // set.
            host.Set("Email", "");
            host.Set("Password", "whatever");
            await host.Tap("LoginCommand");
            Assert.NotEmpty(login.EmailErrorMessage);

            host.Set("Email", "alice@example.com");
            host.Set("Password", "wrong");
            await host.Tap("LoginCommand");
            await _app.Until(() => login.NetworkErrorMessage, m => !string.IsNullOrEmpty(m));
            Assert.NotEmpty(login.NetworkErrorMessage);
            // A failed login leaves the app on the authentication screen.
            Assert.Equal("AuthenticationViewModel", host.Screen.GetType().Name);
        }

        [Fact]
        public async Task KnownUser_IsListedAtTheNextStartAndUnlocksWithThePin()
        {
            await _app.Start();
            await _app.SignIn("alice@example.com", "Alice#2024");

            // Starting again with newPhone false keeps what the previous sign-in stored, so
            // exactly one remembered user is offered.
            var host = await _app.Start(newPhone: false);
            var users = (UsersViewModel)await _app.Page("UsersViewModel");
            Assert.Single(users.Users);
            await host.Tap("SelectUserCommand", "@Users[0]");
            var pin = (PinViewModel)await _app.Screen("PinViewModel");
            // A wrong PIN sets ErrorMessage and leaves the app on the PIN screen; only the correct
            // PIN reaches DairyTabsViewModel.
            host.Set("PinCode", "9999");
            await host.Tap("ConfirmPinCommand");
            Assert.NotEmpty(pin.ErrorMessage);
            host.Set("PinCode", "1234");
            await host.Tap("ConfirmPinCommand");
            await _app.Screen("DairyTabsViewModel");
        }
    }
}
