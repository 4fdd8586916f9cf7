/*
 * Drives the signed-in app through its dairy screens and checks both what the screens show and
 * what the fake backend store records. Every test runs in the shared "app" collection, so it works
 * against one fixture, one store and one host. A test that changes a user's dairy access first
 * clones a user with NewUser. A test that edits seeded backend data restores it in a finally
 * block. Screens are reached by tapping bound commands or picking tabs on the host, and each step
 * waits for a named view model or screen before it moves on. Asynchronous results are polled with
 * Until and never read straight away.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using DairyAccessLevel = Dranovex.Models.Ops.DairyAccessLevel;
using Status = Dranovex.Models.Ops.RequestStatus;
using Dranovex.Mobile.Application.ViewModels;
using DranovexApi;
using Xunit;

namespace Dranovex.Tests
{
    [Collection("app")]
    public class DairyTests
    {
        /// <summary>
        /// The fixture is shared by every test class in the "app" collection. Its store and host
        /// carry over between tests, so the seeded data has to be left as it was found.
        /// </summary>
        private readonly AppFixture _app;

        public DairyTests(AppFixture app) => _app = app;


        // A user of its own for the jobs that change access, so the seeded users stay as they are: alice's copy.
        private UserRec NewUser(params (ulong Dairy, Status Status)[] dairies)
        {
            // Locking the shared store keeps the read of the highest Id and the Add as one step,
            // so two callers cannot both get the same new Id.
            lock (_app.Store)
            {
                // Starts from the seeded user's record, so the password and the other fields come
                // along. Only Id, Email and Dairies are replaced below.
                var user = Store.As<UserRec>(_app.Store.UserByEmail("alice@example.com"));
                user.Id = _app.Store.Users.Max(u => u.Id) + 1;
                user.Email = $"user{user.Id}@example.com";
                // Every dairy gets the same full access level, and only the request status
                // differs. One entry is made per pair passed in, so a dairy id given twice would
                // throw in ToDictionary.
                user.Dairies = dairies.ToDictionary(d => d.Dairy, d => new Access { Status = d.Status, Level = DairyAccessLevel.HerdRead | DairyAccessLevel.HerdWrite | DairyAccessLevel.AccessDairy | DairyAccessLevel.ManageDairy | DairyAccessLevel.Edit });
                _app.Store.Users.Add(user);
                return user;
            }
        }

        /// <summary>
        /// Starts the app, signs in with the user's own credentials and waits until the list has
        /// one row for each of the user's dairies. The returned list is complete only if every
        /// dairy in user.Dairies is shown as a row.
        /// </summary>
        private async Task<DairiesViewModel> SignIn(UserRec user)
        {
            await _app.Start();
            await _app.SignIn(user.Email, user.Password);
            var dairies = (DairiesViewModel)await _app.Page("DairiesViewModel");
            await _app.Until(() => dairies.Dairies.Count, n => n == user.Dairies.Count);
            return dairies;
        }

        // The Find a Dairy tab, ready for text typed as a user types, after the page has appeared: text typed in the
        // instant it appears can be lost to the search the page starts then for its empty text.
        private async Task<DairySearchViewModel> OpenSearch()
        {
            // Tab index 1 is the Find a Dairy tab.
            _app.Host.Tab(1);
            var search = (DairySearchViewModel)await _app.Page("DairySearchViewModel");
            await Task.Delay(400);
            return search;
        }

        private static string Row(DairiesViewModel dairies, ulong id) => "@Dairies[" + dairies.Dairies.ToList().FindIndex(d => d.Summary.Id == id) + "]";

        [Fact]
        public async Task DairyTabs_ListMyDairiesWithTheirAccessAndFindOthersByName()
        {
            await _app.Start();
            await _app.SignIn("alice@example.com", "Alice#2024");
            var dairies = (DairiesViewModel)await _app.Page("DairiesViewModel");
            // The seeded user has exactly three dairies, so three rows means the list has finished
            // loading.
            await _app.Until(() => dairies.Dairies.Count, n => n == 3);
            // Connected dairies come first, then invitations, then requests.
            Assert.Equal(new[] { (101UL, RequestStatus.Connected), (102UL, RequestStatus.Invited), (103UL, RequestStatus.Submitted) },
                dairies.Dairies.Select(d => (d.Summary.Id, d.AccessStatus.Status)).ToArray());

            var search = await OpenSearch();
            // The lower-case fragment "hill" finds "Hilltop Holsteins", so the search matches part
            // of a name and ignores case.
            _app.Host.Set("SearchBy", "hill");
            await _app.Until(() => search.SearchResults.Count, n => n > 0);
            Assert.Equal("Hilltop Holsteins", Assert.Single(search.SearchResults).Summary.Name);
            Assert.True(search.ResultsFound);

            _app.Host.Set("SearchBy", "no such dairy");
            // Until waits for ResultsFound to turn false and returns that value, which the
            // assertion then checks.
            Assert.False(await _app.Until(() => search.ResultsFound, found => !found));
            Assert.Empty(search.SearchResults);
        }

        [Fact]
        public async Task DairyInfo_RequestsAndCancelsAccessAndAnswersInvitations()
        {
            // Dairy 104 is left out on purpose, so it can be found by search and have access
            // requested.
            var user = NewUser((101, Status.Connected), (102, Status.Invited), (103, Status.Invited));
            var dairies = await SignIn(user);

            var search = await OpenSearch();
            _app.Host.Set("SearchBy", "Hilltop");
            await _app.Until(() => search.SearchResults.Count, n => n == 1);
            // The only hit for "Hilltop" is the dairy the rest of this block reads as 104.
            await _app.Host.Tap("SelectDairyCommand", "@SearchResults[0]");
            var info = (DairyInfoViewModel)await _app.Screen("DairyInfoViewModel");
            Assert.Equal("Hilltop Holsteins", info.Profile.Model.Name);

            await _app.Host.Tap("RequestAccessCommand");
            // user.Dairies is the store's own record, so this reads what the backend saved and not
            // what the screen shows.
            Assert.Equal(Status.Requested, user.Dairies[104].Status);
            Assert.True(info.Dairy.AccessStatus.HasPendingRequest);
            await _app.Host.Tap("CancelRequestCommand");
            // Cancelling removes the dairy's entry completely rather than giving it another
            // status, and the screen falls back to NotSet.
            Assert.False(user.Dairies.ContainsKey(104));
            Assert.Equal(RequestStatus.NotSet, info.Dairy.AccessStatus.Status);
            await _app.Host.Back();

            // Back returns to the dairy tabs, where tab 0 is the list of the user's own dairies.
            await _app.Screen("DairyTabsViewModel");
            _app.Host.Tab(0);
            await _app.Host.Tap("SelectDairyCommand", Row(dairies, 103));
            await _app.Screen("DairyInfoViewModel");
            await _app.Host.Tap("ShowDeclineConfirmCommand");
            // Presses the confirmation dialog's decline button, found by its localized label.
            _app.Host.Press(Dranovex.Mobile.Application.LocalizedResources.Dairy_InviteDecline);
            await _app.Screen("DairyTabsViewModel");
            Assert.False(user.Dairies.ContainsKey(103));
            // The list goes from three rows to two once the declined invitation is gone.
            await _app.Until(() => dairies.Dairies.Count, n => n == 2);
            Assert.DoesNotContain(dairies.Dairies, d => d.Summary.Id == 103);

            // Accepting an invitation opens the dairy's herd.
            await _app.Host.Tap("SelectDairyCommand", Row(dairies, 102));
            await _app.Screen("DairyInfoViewModel");
            await _app.Host.Tap("AcceptInviteCommand");
            Assert.Equal(Status.Connected, user.Dairies[102].Status);
            // After an accept, the app moves to the home tabs of that dairy, where tab 1 shows the
            // herd.
            await _app.Screen("HomeTabViewModel");
            _app.Host.Tab(1);
            var herd = (HerdViewModel)await _app.Page("HerdViewModel");
            // Cows 201 to 203 make up dairy 102's herd in the seeded store.
            Assert.Equal(new[] { 201, 202, 203 }, (await _app.Until(() => herd.Cows.ToList(), c => c.Count == 3)).Select(c => c.CowNumber));
        }

        [Fact]
        public async Task LeaveDairy_RemovesItFromTheListAndTheBackend()
        {
            var user = NewUser((101, Status.Connected), (102, Status.Invited));
            var dairies = await SignIn(user);
            // Swiping the row of dairy 101 brings up a confirmation dialog, and its secondary
            // action confirms leaving.
            _app.Host.Swipe(dairies.Dairies.ToList().FindIndex(d => d.Summary.Id == 101));
            await _app.Screen("MorpheusDialogViewModel");
            await _app.Host.Tap("SecondaryActionCommand");
            // Leaving finishes asynchronously, so the test polls the backend record until the
            // entry is gone.
            await _app.Until(() => user.Dairies.ContainsKey(101), has => !has);
            Assert.False(user.Dairies.ContainsKey(101));
            await _app.Until(() => dairies.Dairies.Count, n => n == 1);
            // Only the invitation to 102 is left.
            Assert.Equal(102UL, Assert.Single(dairies.Dairies).Summary.Id);
        }

        [Fact]
        public async Task OpenDairy_ShowsTheHerdFromItsPackageAndLoadsANewerOne()
        {
            // Returns the home tabs of dairy 101 with its packaged herd loaded.
            var home = await _app.OpenDairy101();
            _app.Host.Tab(1);
            var herd = (HerdViewModel)await _app.Page("HerdViewModel");
            // The seeded package for dairy 101 holds six cows.
            await _app.Until(() => herd.Cows.Count, n => n == 6);
            Assert.Equal(6, herd.Cows.Count);

            // The options page, once loaded, shows the notice on its refresh row.
            _app.Host.Tab(4);
            var options = (OptionsViewModel)await _app.Page("OptionsViewModel");
            // Waits more than a second before Touch, so the package the backend marks as newer
            // carries a later time than the one already loaded.
            await Task.Delay(1100);
            // Marks dairy 101's herd package on the backend as newer. The app only sees the change
            // at its next package check.
            _app.Store.Touch(101);
            // The package check runs each time the home tabs appear.
            await _app.Host.Tap("SearchCowCommand");
            await _app.Screen("CowSearchViewModel");
            await _app.Host.Back();
            await _app.Screen("HomeTabViewModel");
            // The home badge shows 1 once the check finds the newer package.
            Assert.Equal(1, await _app.Until(() => home.NotificationCount, n => n == 1));

            var refresh = options.Options.First(o => o.Option == MoreMenuOption.RefreshHerd);
            Assert.Equal(1, await _app.Until(() => refresh.NotificationCount, n => n == 1));
            // The option is tapped by its current index in the list, built as a binding path like
            // "@Options[3]".
            await _app.Host.Tap("SelectOptionCommand", "@Options[" + options.Options.IndexOf(refresh) + "]");
            await _app.Until(() => refresh.NotificationCount, n => n == 0);
            var herdVersion = _app.Store.Herds[101].Version;
            // The ETag is the quoted text "101-" plus the herd version. For version 7 it is
            // "\"101-7\"". A match shows the newer package was loaded.
            Assert.Equal($"\"101-{herdVersion}\"", await _app.Until(() => MvvmCross.Mvx.IoCProvider.Resolve<Dranovex.Mobile.Application.Navigation.IMorpheusNavigationService>().CurrentDairySummary.HerdPackageMetadata?.ETag, e => e == $"\"101-{herdVersion}\""));
        }

        [Fact]
        public async Task OpenDairy_WhoseDc305HeartbeatIsADayOld_SaysItIsNotUpToDate()
        {
            // Backdates the CowVantageAutomated heartbeat by 30 hours. Both dates are kept first
            // and written back in finally, so later tests in the collection see the seeded values.
            var beat = _app.Store.Herds[101].Heartbeats.First(b => b.IntegrationType == Dranovex.Models.Ops.ZoneIntegrationType.CowVantageAutomated);
            var kept = (beat.HeartbeatDate, beat.ValidAsOf);
            (beat.HeartbeatDate, beat.ValidAsOf) = (DateTimeOffset.Now.AddHours(-30), DateTimeOffset.Now.AddHours(-30));
            try
            {
                await _app.Start();
                await _app.SignIn("alice@example.com", "Alice#2024");
                var dairies = (DairiesViewModel)await _app.Page("DairiesViewModel");
                var row = await _app.Until(() => dairies.Dairies.ToList().FindIndex(d => d.Summary.Id == 101), i => i >= 0);
                // The tap is not awaited here, because opening the dairy waits on the dialog. It
                // is awaited after the dialog has been answered.
                var opening = _app.Host.Tap("SelectDairyCommand", $"@Dairies[{row}]");
                var dialog = (MorpheusDialogViewModel)await _app.Screen("MorpheusDialogViewModel");
                Assert.Equal(Dranovex.Mobile.Application.LocalizedResources.DC305_UpToDate_Title, dialog.Configuration.Title);
                // The dialog's secondary action dismisses it and lets the opening go on.
                await _app.Host.Tap("SecondaryActionCommand");
                await opening;
                await _app.Screen("HomeTabViewModel");
                var navigation = MvvmCross.Mvx.IoCProvider.Resolve<Dranovex.Mobile.Application.Navigation.IMorpheusNavigationService>();
                // The navigation service keeps the not-up-to-date state after the dialog is gone.
                Assert.True(await _app.Until(() => navigation.IsDairyNotUpToDateDC305, n => n));
            }
            finally { (beat.HeartbeatDate, beat.ValidAsOf) = kept; }
        }

        [Fact]
        public async Task Options_ConnectAnRfidReaderAndSwitchToAnotherDairy()
        {
            // A fresh reader name for each run, "RS420-" followed by six hex digits, so it never
            // clashes with devices added to the shared default adapter by earlier runs.
            var reader = "RS420-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The last part of the address is taken from the name's first two random hex digits.
            // For "RS420-a1b2c3" the address is "00:11:22:33:44:a1".
            Android.Bluetooth.BluetoothAdapter.DefaultAdapter.AddDevice(reader, "00:11:22:33:44:" + reader.Substring(6, 2), true);
            await _app.OpenDairy101();
            _app.Host.Tab(4);
            var options = (OptionsViewModel)await _app.Page("OptionsViewModel");

            await _app.Host.Tap("SelectOptionCommand", "@Options[" + options.Options.ToList().FindIndex(o => o.Option == MoreMenuOption.RFIDConnections) + "]");
            var rfid = (RfidConnectionsViewModel)await _app.Screen("RfidConnectionsViewModel");
            // The reader is found by name, because the list can also hold devices added by other
            // tests.
            var row = rfid.Devices.ToList().FindIndex(d => d.Name == reader);
            Assert.True(row >= 0);
            await _app.Host.Tap("SelectDeviceCommand", $"@Devices[{row}]");
            Assert.True(await _app.Until(() => rfid.Devices[row].IsConnected, c => c));
            await _app.Host.Back();

            await _app.Screen("HomeTabViewModel");
            // The options page is fetched again after going back, rather than reusing the earlier
            // instance.
            options = (OptionsViewModel)await _app.Page("OptionsViewModel");
            await _app.Host.Tap("SelectOptionCommand", "@Options[" + options.Options.ToList().FindIndex(o => o.Option == MoreMenuOption.SwitchToAnotherHerd) + "]");
            // Switching to another herd leads back to the dairy tabs.
            await _app.Screen("DairyTabsViewModel");
        }
    }
}
