using System;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Data.Context;
using MvvmCross;
using Xunit;

namespace Dranovex.Tests
{
    // Work done with the device offline stays in the app's queues; back online, the header's sync sends each queue.
    [Collection("app")]
    public class OfflineTests : IDisposable
    {
        private readonly AppFixture _app;
        public OfflineTests(AppFixture app) => _app = app;

        public void Dispose() => Android.Net.ConnectivityManager.SetOnline(true);

        private static LocalDbContext Db => Mvx.IoCProvider.Resolve<LocalDbContext>();
        private static MorpheusHeaderViewModel Header => Mvx.IoCProvider.Resolve<MorpheusHeaderViewModel>();

        private async Task Offline()
        {
            _app.Host.Online(false);
            Assert.False(await _app.Until(() => Header.IsConnected, c => !c));
        }

        private async Task Online(Func<bool> sent)
        {
            _app.Host.Online(true);
            Assert.True(Header.IsConnected);
            Assert.True(await _app.Until(sent, s => s));
        }

        private bool SaysOffline() { lock (_app.Log) return _app.Log.Any(l => l.Contains("Network status is offline")); }

        [Fact]
        public async Task EnteredEvent_IsKeptOfflineAndSentBackOnline()
        {
            await _app.OpenDairy101();
            _app.Host.Tab(3);
            var batch = (BatchEntryViewModel)await _app.Page("BatchEntryViewModel");
            await _app.Until(() => batch.List.Count, n => n > 0);
            await _app.Host.Tap("SelectEventCommand", "@List[" + batch.List.ToList().FindIndex(e => e.EventName == "VACC") + "]");
            var entry = (EventEntryViewModel)await _app.Screen("EventEntryViewModel");
            await Offline();
            await _app.Host.Tap("AddFemaleCommand");
            var search = (CowSearchViewModel)await _app.Screen("CowSearchViewModel");
            _app.Host.Set("SearchBy", "105");
            var row = await _app.Until(() => search.SearchResults.ToList().FindIndex(c => c.CowNumber == 105), i => i >= 0);
            await _app.Host.Tap("SelectCowCommand", $"@SearchResults[{row}]");
            await _app.Screen("EventEntryViewModel");
            Assert.True(await _app.Until(() => entry.HasChangesToBeProcessed, r => r));
            // The entry is sent once its required items are filled in.
            Assert.True(await _app.Until(() => Db.EventChangeQueue.FindAll().Any(c => c.DairyCowId == 9005 && c.ReadyToProcess), r => r));
            await _app.Host.Tap("ProcessChangesCommand");
            Assert.True(SaysOffline());
            Assert.Single(Db.EventChangeQueue.FindAll(), c => c.DairyCowId == 9005);

            var events = _app.Store.Herds[101].Cows.First(c => c.Cow.CowNumber == 105).Events;
            await Online(() => { lock (_app.Store) return events.Any(e => e.EventName == "VACC"); });
            Assert.Empty(await _app.Until(() => Db.EventChangeQueue.FindAll().ToList(), q => q.Count == 0));
        }
    }
}
