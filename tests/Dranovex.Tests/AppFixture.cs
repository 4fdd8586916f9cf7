using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AndroidHost;
using DranovexApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Dranovex.Mobile.Application.ViewModels;
using MvvmCross.ViewModels;
using Xunit;

namespace Dranovex.Tests
{
    /// <summary>
    /// The backend replacement on 127.0.0.1 at a free port, and the app started on it the way the
    /// Android host starts it; each Start is a new start of the app, on a phone that keeps or
    /// forgets what earlier starts stored.
    /// </summary>
    public sealed class AppFixture : IAsyncLifetime
    {
        private WebApplication _backend;
        private readonly string _root = Path.Combine(Path.GetTempPath(), "dranovex-tests-" + Guid.NewGuid().ToString("N"));

        public Store Store => _backend.Services.GetRequiredService<Store>();
        public List<string> Log { get; } = new List<string>();
        // The log's lines so far, copied under the lock that the host's lines are added with.
        public List<string> Logged { get { lock (Log) return Log.ToList(); } }
        public Host Host { get; private set; }

        public async Task InitializeAsync()
        {
            Directory.CreateDirectory(_root);
            Environment.SetEnvironmentVariable("DRANOVEX_API_QUIET", "1");
            _backend = Backend.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await _backend.StartAsync();
            Environment.SetEnvironmentVariable("DRANOVEX_API_URL", _backend.Urls.First() + "/api/");
        }

        /// <summary>
        /// Starts the app; a new phone forgets the users and data of earlier starts.
        /// </summary>
        public async Task<Host> Start(bool newPhone = true)
        {
            // Work the last start left running (loads begun as its screens appeared) ends first.
            if (Host != null)
                await Task.Delay(500);
            if (newPhone)
            {
                Plugin.Settings.CrossSettings.Current.Clear();
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(_root, Guid.NewGuid().ToString("N"))).FullName);
            }
            Log.Clear();
            Host = await Host.StartAsync(line => { lock (Log) Log.Add(line); });
            return Host;
        }

        public async Task<T> Until<T>(Func<T> read, Func<T, bool> done, int seconds = 30)
        {
            for (var i = 0; i < seconds * 20; i++)
            {
                var value = read();
                if (done(value)) return value;
                await Task.Delay(50);
            }
            return read();
        }

        public Task<IMvxViewModel> Screen(string name) => Until(() => Host.Screen, s => s?.GetType().Name == name);

        public Task<IMvxViewModel> Page(string name) => Until(() => Host.Page, s => s?.GetType().Name == name);

        /// <summary>
        /// Signs in with the password and sets the PIN, up to the dairy tabs.
        /// </summary>
        public async Task SignIn(string email, string password, string pin = "1234")
        {
            await Page("LoginViewModel");
            Host.Set("Email", email);
            Host.Set("Password", password);
            await Host.Tap("LoginCommand");
            await Screen("PinViewModel");
            foreach (var _ in new[] { 1, 2 })
            {
                Host.Set("PinCode", pin);
                await Host.Tap("ConfirmPinCommand");
            }
            await Screen("DairyTabsViewModel");
        }

        /// <summary>
        /// Signs a user in on a new phone and opens dairy 101, up to its home tabs.
        /// </summary>
        public async Task<HomeTabViewModel> OpenDairy101(string email = "alice@example.com", string password = "Alice#2024")
        {
            await Start();
            await SignIn(email, password);
            var dairies = (DairiesViewModel)await Page("DairiesViewModel");
            var row = await Until(() => dairies.Dairies.ToList().FindIndex(d => d.Summary.Id == 101), i => i >= 0);
            await Host.Tap("SelectDairyCommand", $"@Dairies[{row}]");
            return (HomeTabViewModel)await Screen("HomeTabViewModel");
        }

        /// <summary>
        /// Connects a new reader from the options page, so tags reach the screens, and goes back to
        /// the home tab.
        /// </summary>
        public async Task ConnectReader()
        {
            var reader = "RS420-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Host.Reader(reader);
            Host.Tab(4);
            var options = (OptionsViewModel)await Page("OptionsViewModel");
            await Host.Tap("SelectOptionCommand", "@Options[" + options.Options.ToList().FindIndex(o => o.Option == MoreMenuOption.RFIDConnections) + "]");
            var rfid = (RfidConnectionsViewModel)await Screen("RfidConnectionsViewModel");
            var row = await Until(() => rfid.Devices.ToList().FindIndex(d => d.Name == reader), i => i >= 0);
            await Host.Tap("SelectDeviceCommand", $"@Devices[{row}]");
            await Until(() => rfid.Devices[row].IsConnected, c => c);
            await Host.Back();
            await Screen("HomeTabViewModel");
            Host.Tab(0);
        }

        /// <summary>
        /// Opens the add-animal form from the herd tab of the open dairy.
        /// </summary>
        public async Task<Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal.AddAnimalViewModel> OpenAddAnimal()
        {
            Host.Tab(1);
            await Page("HerdViewModel");
            await Host.Tap("SelectNewAnimalItemCommand", "@NewAnimalOptions[0]");
            var add = (Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal.AddAnimalViewModel)await Screen("AddAnimalViewModel");
            await Until(() => add.RequiredItems.Count, n => n > 0);
            return add;
        }

        /// <summary>
        /// Fills the add-animal form (pen 2, born 2021-02-01, Open, lactation 1, and the source farm
        /// when one is given) and saves it, up to the details screen.
        /// </summary>
        public async Task FillAddAnimal(Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal.AddAnimalViewModel add, string sourceFarm = null)
        {
            string Row(string label) => new[] { "RequiredItems", "ReproductionStatusItems", "OptionalItems" }
                .Select(list => (list, row: ((IEnumerable<Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal.AddAnimalItemViewModel>)add.GetType().GetProperty(list).GetValue(add)).ToList().FindIndex(i => i.Label == label)))
                .Where(x => x.row >= 0).Select(x => $"@{x.list}[{x.row}]").First();
            async Task Pick(string label, string option)
            {
                await Host.Tap("SelectItemCommand", Row(label));
                var options = (Dranovex.Mobile.Application.ViewModels.BatchEntries.EventOptionsViewModel)await Screen("EventOptionsViewModel");
                await Host.Tap("SelectOptionCommand", "@Options[" + options.Options.ToList().FindIndex(o => o.ValueDisplay == option) + "]");
                await Screen("AddAnimalViewModel");
            }
            async Task Date(string label)
            {
                await Host.Tap("SelectItemCommand", Row(label));
                await Screen("DatePickerViewModel");
                await Host.Tap("SelectDateCommand", "2021-02-01");
                await Screen("AddAnimalViewModel");
            }
            await Pick(Dranovex.Mobile.Application.LocalizedResources.Add_Animal_PEN, "2");
            await Date(Dranovex.Mobile.Application.LocalizedResources.Add_Animal_Birthdate);
            await Pick(Dranovex.Mobile.Application.LocalizedResources.Add_Animal_RPRO, "Open");
            await Host.Tap("SelectItemCommand", Row(Dranovex.Mobile.Application.LocalizedResources.Add_Animal_LACT));
            var dialog = (Dranovex.Mobile.Application.ViewModels.BatchEntries.EditEntryDialogViewModel)await Screen("EditEntryDialogViewModel");
            dialog.Configuration.Description = "1";
            await Host.Tap("SecondaryActionCommand");
            await Screen("AddAnimalViewModel");
            await Date(Dranovex.Mobile.Application.LocalizedResources.Add_Animal_AGE);
            if (sourceFarm != null)
                await Pick(Dranovex.Mobile.Application.LocalizedResources.Add_Animal_Source_Farm, sourceFarm);
            await Host.Tap("SaveChangesCommand");
            await Screen("AddAnimalDetailsViewModel");
        }

        public async Task DisposeAsync()
        {
            await _backend.StopAsync();
            // Tests that run after the app's (DomainTests) keep their phone data in the run's own folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", TestEnvironment.DataHome);
            try { Directory.Delete(_root, true); } catch (IOException) { }
        }
    }

    internal static class TestEnvironment
    {
        private static readonly string Run = Path.Combine(Path.GetTempPath(), "dranovex-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The phone's data folder of tests that start no app; a folder that does not exist would put their data in /DRANOVEX.
        /// </summary>
        internal static string DataHome => Directory.CreateDirectory(Path.Combine(Run, "data")).FullName;

        /// <summary>
        /// Each test run keeps the phone's settings in its own file, and its data in its own folder.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize()
        {
            Environment.SetEnvironmentVariable("DRANOVEX_SETTINGS_FILE", Path.Combine(Run, "settings.json"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
