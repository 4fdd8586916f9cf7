using System;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Data.Entities;
using Xunit;

namespace Dranovex.Tests
{
    [Collection("app")]
    public class HerdTests
    {
        private readonly AppFixture _app;

        public HerdTests(AppFixture app) => _app = app;

        // Signs alice in on a new phone and opens dairy 101, up to its home tabs (as DairyTests does).
        private async Task<HomeTabViewModel> OpenDairy101()
        {
            var host = await _app.Start();
            await _app.SignIn("alice@example.com", "Alice#2024");
            var dairies = (DairiesViewModel)await _app.Page("DairiesViewModel");
            await _app.Until(() => dairies.Dairies.Count, n => n > 0);
            await host.Tap("SelectDairyCommand", "@Dairies[" + dairies.Dairies.ToList().FindIndex(d => d.Summary.Id == 101) + "]");
            return (HomeTabViewModel)await _app.Screen("HomeTabViewModel");
        }

        // Connects a reader from the options page, as the RFID connections job does, and returns to the home tabs.
        private async Task ConnectReader()
        {
            var reader = "RS420-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Android.Bluetooth.BluetoothAdapter.DefaultAdapter.AddDevice(reader, "00:11:22:33:44:" + reader.Substring(6, 2), true);
            var home = (HomeTabViewModel)_app.Host.Screen;
            _app.Host.Tab(4);
            var options = (OptionsViewModel)await _app.Page("OptionsViewModel");
            await _app.Host.Tap("SelectOptionCommand", "@Options[" + options.Options.ToList().FindIndex(o => o.Option == MoreMenuOption.RFIDConnections) + "]");
            var rfid = (RfidConnectionsViewModel)await _app.Screen("RfidConnectionsViewModel");
            var row = rfid.Devices.ToList().FindIndex(d => d.Name == reader);
            await _app.Host.Tap("SelectDeviceCommand", $"@Devices[{row}]");
            await _app.Until(() => rfid.Devices[row].IsConnected, c => c);
            await _app.Host.Back();
            await _app.Screen("HomeTabViewModel");
            _app.Host.Tab(0);
        }

        private async Task<CowSearchViewModel> Search(string text)
        {
            await _app.Host.Tap("SearchCowCommand");
            var search = (CowSearchViewModel)await _app.Screen("CowSearchViewModel");
            _app.Host.Set("SearchBy", text);
            await _app.Until(() => search.SearchResults.Count > 0 && search.SearchResults.All(r => r.SearchBy == text) || !search.ResultsFound, done => done);
            return search;
        }

        [Fact]
        public async Task HomeSearch_OpensTheCowCardByNumberAndByTagAndSaysWhenNoneMatches()
        {
            await OpenDairy101();
            var search = await Search("103");
            await _app.Host.Tap("SelectCowCommand", "@SearchResults[0]");
            var card = (CowCardViewModel)await _app.Screen("CowCardViewModel");
            Assert.Equal(103, card.CowCardHeader.Cow.Cow.CowNumber);
            await _app.Host.Back();
            await _app.Screen("HomeTabViewModel");

            search = await Search("999");
            Assert.False(search.ResultsFound);
            Assert.Empty(search.SearchResults);
            // Under the visible id filter the text is matched against the cows' visible ids.
            await _app.Host.Tap("SelectAnimalFilterCommand", "@IdentityFilters[" + search.IdentityFilters.ToList().FindIndex(f => f.ItemDefinition.StandardItemNumber == (int)Dranovex.Models.Herd.StandardItemNumber.VISID) + "]");
            _app.Host.Set("SearchBy", "V104");
            await _app.Until(() => search.SearchResults.FirstOrDefault()?.CowNumber, n => n == 104);
            await _app.Host.Tap("SelectCowCommand", "@SearchResults[0]");
            card = (CowCardViewModel)await _app.Screen("CowCardViewModel");
            Assert.Equal(104, card.CowCardHeader.Cow.Cow.CowNumber);
            await _app.Host.Back();
            await _app.Screen("HomeTabViewModel");

            // A tag read on the connected reader opens its cow's card; an unknown one says it matches no cow.
            await ConnectReader();
            _app.Host.Scan("840003002");
            card = (CowCardViewModel)await _app.Screen("CowCardViewModel");
            Assert.Equal(102, await _app.Until(() => card.CowCardHeader.Cow?.Cow.CowNumber, n => n == 102));
            await _app.Host.Back();
            await _app.Screen("HomeTabViewModel");
            _app.Host.Scan("999000999");
            var dialog = (MorpheusDialogViewModel)await _app.Screen("MorpheusDialogViewModel");
            Assert.Equal(Dranovex.Mobile.Application.LocalizedResources.RfId_NoMatchFoundTitle, dialog.Configuration.Title);
            await _app.Host.Tap("PrimaryActionCommand");
            await _app.Screen("HomeTabViewModel");
        }

        [Fact]
        public async Task HerdList_CountsSearchesAndFiltersTheHerd()
        {
            await OpenDairy101();
            _app.Host.Tab(1);
            var herd = (HerdViewModel)await _app.Page("HerdViewModel");
            await _app.Until(() => herd.Cows.Count, n => n == 6);
            Assert.Equal(6, herd.TotalAnimals);

            _app.Host.Set("CowNumberFilter", "103");
            Assert.Equal(103, Assert.Single(await _app.Until(() => herd.Cows.ToList(), c => c.Count == 1)).CowNumber);
            Assert.Equal(1, herd.CurrentAnimals);
            // The name pill matches barn names by their start, whatever the case.
            await _app.Host.Tap("SelectAnimalFilterCommand", "@IdentityFilters[" + herd.IdentityFilters.ToList().FindIndex(f => f.ItemDefinition.StandardItemNumber == (int)Dranovex.Models.Herd.StandardItemNumber.BNAME) + "]");
            _app.Host.Set("CowNumberFilter", "lu");
            Assert.Equal(new[] { 104, 106 }, (await _app.Until(() => herd.Cows.ToList(), c => c.Count == 2)).Select(c => c.CowNumber).OrderBy(n => n));
            _app.Host.Set("CowNumberFilter", "");
            await _app.Until(() => herd.Cows.Count, n => n == 6);

            await _app.Host.Tap("GoToFiltersCommand");
            var filters = (HerdFilterViewModel)await _app.Screen("HerdFilterViewModel");
            var open = filters.ReproFilters.First(f => f.ReproductionCode == ReproductionCode.Open);
            Assert.Equal(2, open.FilteredCount);
            open.IsEnabled = true;
            filters.ReproFilters.First(f => f.ReproductionCode == ReproductionCode.Bred).IsEnabled = true;
            Assert.StartsWith("3 ", filters.FilteredResults);
            await _app.Host.Tap("ApplyFiltersCommand");
            await _app.Screen("HomeTabViewModel");
            Assert.Equal(new[] { 103, 105, 106 }, (await _app.Until(() => herd.Cows.ToList(), c => c.Count == 3)).Select(c => c.CowNumber).OrderBy(n => n));
            Assert.Equal(2, herd.FiltersCount);
            Assert.Equal(6, herd.TotalAnimals);
        }

        private async Task<T> CardTab<T>(CowCardViewModel card) where T : class
        {
            _app.Host.Tab(card.PageTypes.IndexOf(typeof(T)));
            return (T)(object)await _app.Page(typeof(T).Name);
        }

        [Fact]
        public async Task CowCard_ShowsEachTabOfTheCowAndStepsToTheNextAndPreviousCow()
        {
            await OpenDairy101();
            _app.Host.Tab(1);
            var herd = (HerdViewModel)await _app.Page("HerdViewModel");
            await _app.Until(() => herd.Cows.Count, n => n == 6);
            await _app.Host.Tap("SelectCowCommand", "@Cows[" + herd.Cows.ToList().FindIndex(c => c.CowNumber == 103) + "]");
            var card = (CowCardViewModel)await _app.Screen("CowCardViewModel");

            var items = await CardTab<CowItemsViewModel>(card);
            await _app.Until(() => items.Items.SelectMany(s => s.Items).Count(), n => n > 0);
            Assert.Contains(items.Items.SelectMany(s => s.Items), i => i.Value == "ROSIE");

            var events = await CardTab<CowEventsViewModel>(card);
            Assert.Equal(new[] { "BRED", "FRESH" }, (await _app.Until(() => events.Events.ToList(), e => e.Count == 2)).Select(e => e.Event.Name));

            // The chart shows milk on the left and the chosen series on the right, oldest test first.
            var tests = await CardTab<CowTestDaysViewModel>(card);
            await _app.Until(() => tests.TestDays.Count, n => n == 4);
            Assert.Equal(new[] { 45.5m, 41m, 39.5m, 38m }, tests.Graph.LeftAxisValues.Item2.Cast<decimal>());
            await _app.Host.Tap("ShowAxisSelectionCommand");
            var axes = (CowTestDaysAxisSelectionViewModel)await _app.Screen("CowTestDaysAxisSelectionViewModel");
            await _app.Host.Tap("SelectAxisItemCommand", "@AxisItems[" + axes.AxisItems.ToList().FindIndex(a => a.AxisType == Dranovex.Mobile.Application.Graphs.TestDaysChartDefinition.Axis.ProteinPercentage) + "]");
            await _app.Host.Tap("ConfirmCommand");
            await _app.Screen("CowCardViewModel");
            Assert.Equal(new[] { 3.1m, 3.1m, 3.1m, 3.1m }, tests.Graph.RightAxisValues.Item2.Cast<decimal>());

            var lacts = await CardTab<CowPrevLactsViewModel>(card);
            await _app.Until(() => lacts.Items.Count, n => n == 2);
            Assert.Equal(19500, lacts.TotalMilk);

            var daily = await CardTab<CowDailyViewModel>(card);
            // One row a milking shift, over the days up to the last one milked.
            Assert.Equal(2, await _app.Until(() => daily.Items.Count, n => n == 2));
            Assert.Equal(new DateTime(2024, 5, 31), daily.LastDate.Date);

            var tasks = await CardTab<CowOpenTasksViewModel>(card);
            Assert.Equal(2, await _app.Until(() => tasks.OpenTasks.Count, n => n == 2));

            // Each tab shown reaches Pendo with its event name.
            foreach (var tab in new[] { "Items", "Events", "TestDays", "PrevLacts", "Daily", "Tasks" })
                Assert.Contains(_app.Log, l => l.StartsWith("[jni] track.") && l.EndsWith(" Event_CowCard_" + tab + "_Tab"));

            // The header's arrows (no activity of 004 binds them, so the test taps them) step through the herd list.
            card.CowCardHeader.ShowNextCow.Execute(null);
            Assert.Equal(104, await _app.Until(() => card.CowCardHeader.Cow.Cow.CowNumber, n => n == 104));
            card.CowCardHeader.ShowPreviousCow.Execute(null);
            Assert.Equal(103, await _app.Until(() => card.CowCardHeader.Cow.Cow.CowNumber, n => n == 103));
        }
    }
}
