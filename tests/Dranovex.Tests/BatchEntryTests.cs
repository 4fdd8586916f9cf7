/*
 * Drives the running app end to end through a shared fixture, and checks the event rules directly.
 * The UI tests follow one path: open the dairy, pick an event on the batch entry tab, add cows
 * through the search screen, and fill each row's cells through picker screens. They then tap
 * process, confirm the dialog, and read what reached the fixture's backend store. Most tests edit
 * the shared store, so those that change config or a cow record put the saved value back in a
 * finally block. The last two tests call the rule checker with a stub parameter set and a
 * factory-built cow.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Xunit;
using System.Collections.Generic;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Models.Herd;

namespace Dranovex.Tests
{
    /// <summary>
    /// Shares one AppFixture with every class in the "app" collection. xUnit runs tests in the same
    /// collection one after another, so the single app and store are never driven at once.
    /// </summary>
    [Collection("app")]
    public class BatchEntryTests
    {
        private readonly AppFixture _app;
        public BatchEntryTests(AppFixture app) => _app = app;

        private async Task<EventEntryViewModel> OpenEvent(string name)
        {
            await _app.OpenDairy101();
            _app.Host.Tab(3);
            var batch = (BatchEntryViewModel)await _app.Page("BatchEntryViewModel");
            // The list loads asynchronously, so reading it before it holds any rows would give
            // FindIndex nothing to match.
            await _app.Until(() => batch.List.Count, n => n > 0);
            await _app.Host.Tap("SelectEventCommand", "@List[" + batch.List.ToList().FindIndex(e => e.EventName == name) + "]");
            return (EventEntryViewModel)await _app.Screen("EventEntryViewModel");
        }

        /// <summary>
        /// Adds a cow by number through the female search screen. It waits until the typed number
        /// appears in the results, because they are filtered asynchronously after SearchBy is set.
        /// The tap may raise a rule warning dialog rather than adding the row, so callers check for
        /// the screen they expect next.
        /// </summary>
        private async Task<CowSearchViewModel> Search(string cow)
        {
            await _app.Host.Tap("AddFemaleCommand");
            var search = (CowSearchViewModel)await _app.Screen("CowSearchViewModel");
            _app.Host.Set("SearchBy", cow);
            var row = await _app.Until(() => search.SearchResults.ToList().FindIndex(c => c.CowNumber.ToString() == cow), i => i >= 0);
            await _app.Host.Tap("SelectCowCommand", $"@SearchResults[{row}]");
            return search;
        }

        /// <summary>
        /// Opens one cell of a row by tapping that row's SelectCellCommand with the cell's index as
        /// text. The row index comes from its position in entry.Events, and the cell index from its
        /// label. The helper then waits for the picker screen named by the caller.
        /// </summary>
        private async Task Cell(EventItemChangeViewModel row, string label, string screen)
        {
            var entry = (EventEntryViewModel)await _app.Screen("EventEntryViewModel");
            await _app.Host.Tap($"Events[{entry.Events.IndexOf(row)}].SelectCellCommand", row.Cells.ToList().FindIndex(c => c.Label == label).ToString());
            await _app.Screen(screen);
        }

        [Fact]
        public async Task BatchEntry_WarnsOnAFreshCowFillsTheItemsThroughThePickersAndSendsTheEvent()
        {
            // The first half declines the warning for a recently fresh cow and checks that no row
            // was added. The second half adds cow 105, fills each cell through its picker, sends
            // the event and checks both the stored event and the cow card.
            var entry = await OpenEvent("BRED");
            // Cow 102 freshened 31 days ago: the rules warn, and declining leaves her out.
            await Search("102");
            var warning = (MorpheusDialogViewModel)await _app.Screen("MorpheusDialogViewModel");
            Assert.Contains("fresh", warning.Configuration.Description);
            // On this warning the secondary action is the decline; the search screen comes back
            // with nothing added.
            await _app.Host.Tap("SecondaryActionCommand");
            await _app.Screen("CowSearchViewModel");
            await _app.Host.Back();
            await _app.Screen("EventEntryViewModel");
            Assert.Empty(entry.Events);

            await Search("105");
            var row = await _app.Until(() => entry.Events.FirstOrDefault(), r => r != null);
            // A row whose cells are still unfilled is not yet flagged for processing.
            Assert.False(row.ToBeProcessed);
            // The event is stored on the day picked, not on the time it was entered.
            var day = DateTime.Today.AddDays(-2);
            await Cell(row, "Date", "DatePickerViewModel");
            // The date picker takes its day as a yyyy-MM-dd string argument.
            await _app.Host.Tap("SelectDateCommand", day.ToString("yyyy-MM-dd"));
            await Cell(row, "Time", "TimePickerViewModel");
            // The time picker is a native Android view rather than a view model screen, so the
            // test sets hour and minute on it directly and presses its OK button.
            var picker = (Dranovex.Mobile.Android.Utilities.TimePickerView)Android.App.Activity.Top;
            (picker.TimePickerEntry.Hour, picker.TimePickerEntry.Minute) = (7, 5);
            picker.ButtonOk.PerformClick();
            await Cell(row, "Sire", "SireSearchViewModel");
            var sires = (SireSearchViewModel)_app.Host.Screen;
            // My sires: the cow's sire options, the herd's sires, with no error logged.
            Assert.Equal(new[] { "7HO1234", "29HO777", "1HO555" }, (await _app.Until(() => sires.SiresChoices.ToList(), c => c.Count == 3)).Select(c => c.ValueDisplay));
            Assert.DoesNotContain(_app.Logged, l => l.Contains("JsonSerializationException"));
            _app.Host.Set("CowNumberFilter", "GOLD");
            await _app.Until(() => sires.SearchResults.Count, n => n > 0);
            await _app.Host.Tap("SelectAnimalCommand", "@SearchResults[0]");
            await Cell(row, "Technician", "EventOptionsViewModel");
            // Widening the filter brings back the options a narrower one hid.
            var technicians = (EventOptionsViewModel)_app.Host.Screen;
            // A filter that matches no technician empties the list first, so the later widened
            // filter must repopulate it.
            _app.Host.Set("OptionNameFilter", "ALICEX");
            await _app.Until(() => technicians.Options.Count, n => n == 0);
            _app.Host.Set("OptionNameFilter", "ALI");
            // The extra argument gives this wait its own timeout, because the list has to come
            // back after being emptied.
            await _app.Until(() => technicians.Options.Count, n => n > 0, 5);
            await _app.Host.Tap("SelectOptionCommand", "@Options[0]");
            await Cell(row, "Remark", "EditEntryDialogViewModel");
            ((EditEntryDialogViewModel)_app.Host.Screen).Configuration.Description = "AI AM";
            await _app.Host.Tap("SecondaryActionCommand");
            await _app.Screen("EventEntryViewModel");
            // Reads each cell's displayed title by label: the time as HH:mm, the sire code, the
            // technician's name and the remark.
            Assert.Equal(new[] { "07:05", "7HO1234", "Alice", "AI AM" }, new[] { "Time", "Sire", "Technician", "Remark" }.Select(l => row.Cells.First(c => c.Label == l).Title));
            Assert.True(await _app.Until(() => entry.HasChangesToBeProcessed, r => r));

            // The tap is not awaited yet, because processing stays pending until the confirmation
            // dialog is answered; it is awaited only after the dialog is handled.
            var processing = _app.Host.Tap("ProcessChangesCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await _app.Host.Tap("SecondaryActionCommand");
            await processing;
            // Exactly one BRED event must exist for cow 105, so the send did not duplicate it.
            var bred = Assert.Single(_app.Store.Herds[101].Cows.First(c => c.Cow.CowNumber == 105).Events, e => e.EventName == "BRED");
            Assert.Equal("AI AM", bred.Remark);
            // The day picked is that day in the dairy's time zone, and the cow card's row shows it so.
            var there = DateTime.SpecifyKind(day, DateTimeKind.Unspecified);
            Assert.Equal(new DateTimeOffset(there, TimeZoneInfo.FindSystemTimeZoneById("America/Chicago").GetUtcOffset(there)), bred.EventDate);
            // Sent rows leave the entry list once processing finishes.
            Assert.Empty(await _app.Until(() => entry.Events.ToList(), e => e.Count == 0));
            await _app.Host.Back();
            _app.Host.Tab(1);
            var herd = (HerdViewModel)await _app.Page("HerdViewModel");
            await _app.Host.Tap("SelectCowCommand", "@Cows[" + herd.Cows.ToList().FindIndex(c => c.CowNumber == 105) + "]");
            var card = (CowCardViewModel)await _app.Screen("CowCardViewModel");
            // The cow card's tab index is looked up from its page types rather than fixed, so the
            // events tab is found wherever it sits.
            _app.Host.Tab(card.PageTypes.IndexOf(typeof(CowEventsViewModel)));
            var events = (CowEventsViewModel)await _app.Page("CowEventsViewModel");
            var shown = await _app.Until(() => events.Events.FirstOrDefault(e => e.Event.Name == "BRED"), e => e != null);
            // The card's rendered text must show the picked day formatted with the row's own date
            // format, followed by " | BRED".
            Assert.Contains($"{day.ToString(shown.EventDateFormatter)} | BRED", await _app.Until(() => _app.Host.Describe(), d => d.Contains(" | BRED")));
        }

        [Fact]
        public async Task EventUndo_TakesAnEnteredEventBackOutAfterConfirming()
        {
            // Adds cow 106, undoes her row by swiping it and confirming, then reopens the event to
            // check the row was not kept.
            var entry = await OpenEvent("BRED");
            await Search("106");
            await _app.Until(() => entry.Events.FirstOrDefault(), r => r != null);
            // Swiping the first row asks for confirmation before the undo is carried out.
            _app.Host.Swipe(0);
            await _app.Screen("MorpheusDialogViewModel");
            await _app.Host.Tap("SecondaryActionCommand");
            Assert.Empty(await _app.Until(() => entry.Events.ToList(), e => e.Count == 0));
            await _app.Host.Back();
            await _app.Page("BatchEntryViewModel");
            var batch = (BatchEntryViewModel)_app.Host.Page;
            await _app.Host.Tap("SelectEventCommand", "@List[" + batch.List.ToList().FindIndex(e => e.EventName == "BRED") + "]");
            var again = (EventEntryViewModel)await _app.Screen("EventEntryViewModel");
            // Waits a fixed half second so that a row reloaded asynchronously would already be
            // present when the empty list is checked.
            await Task.Delay(500);
            Assert.Empty(again.Events);
        }

        [Fact]
        public async Task Embryo_ChoosingAFreshEmbryoReservesItAndRemovingTheRowCancelsTheReservation()
        {
            // Reserving a fresh embryo through the ET event ties it to the row's cow. Declining a
            // replacement leaves the second embryo free, and undoing the row releases the first
            // reservation.
            var entry = await OpenEvent("ET");
            await Search("106");
            var row = await _app.Until(() => entry.Events.FirstOrDefault(), r => r != null);
            await Cell(row, "Embryo", "EmbryoSelectionViewModel");
            var embryos = (EmbryoSelectionViewModel)_app.Host.Screen;
            await _app.Until(() => embryos.FrozenItems.Count, n => n > 0);
            // Ids are sorted before comparing, because the screen's order is not what is under
            // test.
            Assert.Equal(new ulong[] { 801, 802, 803 }, embryos.FreshItems.Select(e => e.DairyEmbryo.Id).OrderBy(i => i));
            Assert.Equal(new ulong[] { 811, 812, 813 }, embryos.FrozenItems.Select(e => e.DairyEmbryo.Id).OrderBy(i => i));
            // The fresh ones show through the fresh inventory fragment.
            Assert.Matches("== FreshInventoryFragment: .*802 \\| 101 DAISY \\| 7HO1234", await _app.Until(() => _app.Host.Describe(), d => d.Contains("802 | 101 DAISY")));
            var chosen = embryos.FreshItems.ToList().FindIndex(e => e.DairyEmbryo.Id == 802);
            await _app.Host.Tap("SelectFreshAndFrozenItemCommand", $"@FreshItems[{chosen}]");
            await _app.Screen("EventEntryViewModel");
            var embryo = _app.Store.Herds[101].Embryos.First(e => e.Id == 802);
            // Choosing a fresh embryo reserves it in the store at once, with the row's cow as
            // recipient, before any processing.
            Assert.True(embryo.IsReserved);
            Assert.Equal(row.DairyCowId, embryo.RecipientId);
            Assert.Equal("101 DAISY", row.Cells.First(c => c.Label == "Donor").Title);
            // The embryo's own stage is shown, and declining to replace it with 803 leaves 803
            // free.
            Assert.Equal("5", row.Cells.First(c => c.Label == "Stage").Title);
            await Cell(row, "Embryo", "EmbryoSelectionViewModel");
            embryos = (EmbryoSelectionViewModel)_app.Host.Screen;
            var other = await _app.Until(() => embryos.FreshItems.ToList().FindIndex(e => e.DairyEmbryo.Id == 803), i => i >= 0);
            await _app.Host.Tap("SelectFreshAndFrozenItemCommand", $"@FreshItems[{other}]");
            await _app.Screen("MorpheusDialogViewModel");
            // Here the primary action is the one that declines the swap, so 802 stays chosen and
            // 803 must end up unreserved.
            await _app.Host.Tap("PrimaryActionCommand");
            await _app.Screen("EmbryoSelectionViewModel");
            Assert.False(await _app.Until(() => _app.Store.Herds[101].Embryos.First(e => e.Id == 803).IsReserved, r => !r));
            await _app.Host.Back();
            await _app.Screen("EventEntryViewModel");

            // The undo action is called directly instead of swiped. AskForConfirmation stays
            // pending until the dialog is answered, and only a true answer is followed by Execute.
            var asking = entry.UndoDoneAction.AskForConfirmation(row);
            await _app.Screen("MorpheusDialogViewModel");
            await _app.Host.Tap("SecondaryActionCommand");
            Assert.True(await asking);
            await entry.UndoDoneAction.Execute(row);
            // Executing the undo releases the reservation made when 802 was chosen.
            Assert.False(await _app.Until(() => embryo.IsReserved, r => !r));
        }

        [Fact]
        public async Task Protocol_ChosenOnABredEventIsSentWithItAndTheBackendPlansItsTasks()
        {
            // Choosing a protocol on a BRED row fills its remark from the protocol. The test then
            // checks that the sent event carries that remark and that the backend created the
            // protocol's tasks linked to the event.
            var entry = await OpenEvent("BRED");
            await Search("103");
            var row = await _app.Until(() => entry.Events.FirstOrDefault(), r => r != null);
            await Cell(row, "Event with Protocol", "ProtocolSelectionViewModel");
            var protocols = (Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols.ProtocolSelectionViewModel)_app.Host.Screen;
            await _app.Host.Tap("SelectProtocolCommand", "@Protocols[" + protocols.Protocols.ToList().FindIndex(p => p.ProtocolName == "Ovsynch 56") + "]");
            await _app.Screen("EventEntryViewModel");
            Assert.Equal("Ovsynch 56", row.Cells.First(c => c.Label == "Event with Protocol").Title);
            Assert.Equal("OVS", row.Cells.First(c => c.Label == "Remark").Title);
            await Cell(row, "Sire", "SireSearchViewModel");
            var sires = (SireSearchViewModel)_app.Host.Screen;
            _app.Host.Set("CowNumberFilter", "GOLD");
            await _app.Until(() => sires.SearchResults.Count, n => n > 0);
            await _app.Host.Tap("SelectAnimalCommand", "@SearchResults[0]");
            await _app.Screen("EventEntryViewModel");

            var processing = _app.Host.Tap("ProcessChangesCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await _app.Host.Tap("SecondaryActionCommand");
            await processing;
            // Last is used because cow 103 may already have earlier BRED events; the newest one is
            // the one just sent.
            var bred = _app.Store.Herds[101].Cows.First(c => c.Cow.CowNumber == 103).Events.Last(e => e.EventName == "BRED");
            Assert.Equal("OVS", bred.Remark);
            // Tasks are matched on the new event's id and protocol number 3, then ordered by day
            // number to compare the action sequence.
            var tasks = _app.Store.Herds[101].Tasks.Where(t => t.CowEventId == bred.Id && t.ProtocolNumber == 3).ToList();
            Assert.Equal(new[] { "GnRH", "PGF", "GnRH", "Timed AI" }, tasks.OrderBy(t => t.DayNumber).Select(t => t.ActionName));
        }

        [Fact]
        public async Task Protocol_WithADestinationPenAndNoRemark_SetsAndLocksThePen()
        {
            // Replaces the MOVE event's protocols in the dairy's entry definitions with a single
            // protocol that has a destination pen and an empty remark template. The finally block
            // always restores the saved definitions for later tests.
            var config = _app.Store.Herds[101].Config;
            var saved = config["config/eventEntryDefinitions.json"];
            try
            {
                // The edit is made on a deep clone, so the object kept in saved stays unchanged
                // for the restore.
                var definitions = saved.DeepClone();
                definitions.First(e => (string)e["eventName"] == "MOVE")["protocols"] = Newtonsoft.Json.Linq.JArray.Parse(
                    "[{\"protocolNumber\":5,\"name\":\"Hospital move\",\"eventCode\":9,\"standardEventCode\":9,\"destinationPen\":9,\"remarkTemplate\":\"\",\"isEnabled\":true,\"isAdultProtocol\":true,\"details\":[]}]");
                // The swap is done under a lock on the store object, so other code locking that
                // same object never sees it half done.
                lock (_app.Store) config["config/eventEntryDefinitions.json"] = definitions;
                var entry = await OpenEvent("MOVE");
                await Search("103");
                var row = await _app.Until(() => entry.Events.FirstOrDefault(), r => r != null);
                // The event's one required protocol is applied as the cow is added.
                Assert.Equal("Hospital move", row.Cells.First(c => c.Label == "Event with Protocol").Title);
                var pen = row.Cells.First(c => c.Label == "Pen");
                // The pen cell shows the protocol's destination pen and is disabled, so the user
                // cannot change it.
                Assert.Equal(("9", false), (pen.Title, pen.IsEnabled));
            }
            finally
            {
                lock (_app.Store) config["config/eventEntryDefinitions.json"] = saved;
            }
        }

        [Fact]
        public async Task CalfEntry_ADeadBullCalfOnAFreshEventIsSentWithIt()
        {
            // A FRESH event on cow 104 is continued past a warning, and a dead male calf is
            // recorded on it. After sending, the cow has one FRESH event dated today and lactation
            // 3.
            var entry = await OpenEvent("FRESH");
            // Cow 104 conceived fewer days ago than a calving needs: the rules warn, and continuing adds her.
            await Search("104");
            var warning = (MorpheusDialogViewModel)await _app.Screen("MorpheusDialogViewModel");
            Assert.Contains("carrying calf", warning.Configuration.Description);
            // The primary action continues past this warning and adds the cow's row.
            await _app.Host.Tap("PrimaryActionCommand");
            var row = await _app.Until(() => entry.Events.FirstOrDefault(), r => r != null);
            await Cell(row, "Calf", "CalfEntryViewModel");
            var calf = (CalfEntryViewModel)_app.Host.Screen;
            // Status and gender are chosen by their enum setting rather than by position, then
            // saved back into the row's Calf cell.
            await _app.Host.Tap("SelectStatusItemCommand", $"@StatusItems[{calf.StatusItems.ToList().FindIndex(s => s.Setting == StatusOptions.Dead)}]");
            await _app.Host.Tap("SelectGenderItemCommand", $"@GenderItems[{calf.GenderItems.ToList().FindIndex(g => g.Setting == GenderOptions.Male)}]");
            await _app.Host.Tap("SaveChangesCommand");
            await _app.Screen("EventEntryViewModel");
            var cell = row.Cells.First(c => c.Label == "Calf");
            // The cell's value is the calf change data itself, so the dead flag can be read from
            // it without sending.
            Assert.True(((CalfChangeData)cell.Value).IsDead);

            var processing = _app.Host.Tap("ProcessChangesCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await _app.Host.Tap("SecondaryActionCommand");
            await processing;
            var cow = _app.Store.Herds[101].Cows.First(c => c.Cow.CowNumber == 104);
            Assert.Single(cow.Events, e => e.EventName == "FRESH" && e.EventDate.Date == DateTime.Today);
            Assert.Equal(3, cow.Cow.Lactation);
        }

        [Fact]
        public async Task ConceptionDate_ChosenFromAPreviousBreedingOnACDateEventIsSentWithIt()
        {
            // Choosing a previous breeding on a CDATE event fills the sire and sends the
            // breeding's date as the conception date. The cow's record is kept first and put back
            // in finally, because sending changes it in the shared store.
            var herd = _app.Store.Herds[101];
            var at = herd.Cows.FindIndex(c => c.Cow.CowNumber == 103);
            // The value that As returns is what gets written back at the same index in finally.
            var saved = DranovexApi.Store.As<DranovexApi.CowRec>(herd.Cows[at]);
            try
            {
                var entry = await OpenEvent("CDATE");
                await Search("103");
                var row = await _app.Until(() => entry.Events.FirstOrDefault(), r => r != null);
                await Cell(row, "Conception date", "ConceptionDateViewModel");
                var cdat = (ConceptionDateViewModel)_app.Host.Screen;
                // Waits for the seeded breeding by its date, because the list loads
                // asynchronously.
                var seeded = await _app.Until(() => cdat.Items.ToList().FindIndex(b => b.Event.EventDate.Date == new DateTime(2024, 4, 5)), i => i >= 0);
                await _app.Host.Tap("SelectItemCommand", $"@Items[{seeded}]");
                await _app.Screen("EventEntryViewModel");
                Assert.Equal("7HO1234", row.Cells.First(c => c.Label == "Sire").Title);

                var processing = _app.Host.Tap("ProcessChangesCommand");
                await _app.Screen("MorpheusDialogViewModel");
                await _app.Host.Tap("SecondaryActionCommand");
                await processing;
                var cow = herd.Cows[at];
                Assert.Single(cow.Events, e => e.EventName == "CDATE" && e.EventDate.Date == DateTime.Today);
                Assert.Equal(new DateTime(2024, 4, 5), cow.Cow.ConceptionDate?.Date);
            }
            finally { herd.Cows[at] = saved; }
        }

        /// <summary>
        /// Builds a cow whose fresh date is daysInMilk days back. With conceived, she conceived 270
        /// days ago and has carried 270 days; with dry, her dry date is 50 days back. Cow(68), for
        /// example, is 68 days in milk and open.
        /// </summary>
        private static Cow Cow(int daysInMilk = 0, bool conceived = false, bool dry = false, int lactation = 1) => new Cow
        {
            CowNumber = 7, AgeInDays = 1200, CurrentLactation = lactation, DaysInMilk = daysInMilk, FreshDate = DateTimeOffset.Now.AddDays(-daysInMilk),
            ConceptionDate = conceived ? DateTimeOffset.Now.AddDays(-270) : null, DryDate = dry ? DateTimeOffset.Now.AddDays(-50) : null, DaysCarriedCalf = conceived ? 270 : 0
        };

        /// <summary>
        /// Stub rule parameters: a fixed minimum breeding age, no overhead items, a 40-day minimum
        /// in milk for breeding, and no cow number or tag ever in use.
        /// </summary>
        private sealed class Rules : IEventRuleParams
        {
            public int MinimumAgeInDaysBeforeBred => 397;
            public bool IsMilkingPen { get; set; }
            public bool IsDryPen { get; set; }
            public int NewCowNumber { get; set; }
            public List<int> NewCowNumbers { get; set; } = new List<int>();
            public OverheadItems OverheadItems { get; set; } = new OverheadItems { Items = new List<OverheadItem>(), MinimumDaysInMilkForBredEntry = 40 };
            public DateTimeOffset? EventDate { get; set; }
            public bool VerifyLactationStatus { get; set; }
            public bool IsCowNumberInUse(int number) => false;
            public bool IsMTagInUse(ulong dairyCowId) => false;
        }

        /// <summary>
        /// Uses the 40-day minimum from Rules. Cow(68) passes and Cow(20) is warned as freshened,
        /// while a conceived cow at 90 days is warned as pregnant. With the event date set 100 days
        /// back, the event falls before a fresh date only 68 days back, which is refused.
        /// </summary>
        [Fact]
        public void EventRules_BredWarnsOnAFreshOrPregnantCowAndRefusesAMaleOrAnEventBeforeFreshening()
        {
            var rules = new Rules();
            Assert.True(EventRuleCheckContext.Validate(StandardEventCode.BRED, Cow(68), rules).ReadyToProcess);
            Assert.Equal(new[] { DCRuleKey.AnimalFreshened }, EventRuleCheckContext.Validate(StandardEventCode.BRED, Cow(20), rules).Warnings);
            Assert.Equal(new[] { DCRuleKey.AnimalPregnant }, EventRuleCheckContext.Validate(StandardEventCode.BRED, Cow(90, conceived: true), rules).Warnings);
            var male = Cow(68); male.Male = true;
            Assert.Equal(new[] { DCRuleKey.AnimalMale }, EventRuleCheckContext.Validate(StandardEventCode.BRED, male, rules).Errors);
            rules.EventDate = DateTimeOffset.Now.AddDays(-100);
            Assert.Equal(new[] { DCRuleKey.EDAYBeforeFDAT }, EventRuleCheckContext.Validate(StandardEventCode.BRED, Cow(68), rules).Errors);
        }

        /// <summary>
        /// Cow(100) pregnant is refused a FRESH because she is milking, without a carrying-calf
        /// warning. A dry pregnant cow has no errors. DRY warns a 250-day cow that is open and a
        /// cow that is already dry.
        /// </summary>
        [Fact]
        public void EventRules_FreshRefusesAMilkingCowAndDryWarnsOnAnOpenOrAlreadyDryCow()
        {
            var rules = new Rules();
            var fresh = EventRuleCheckContext.Validate(StandardEventCode.FRESH, Cow(100, conceived: true), rules);
            Assert.Equal(new[] { DCRuleKey.AnimalMilking }, fresh.Errors);
            Assert.DoesNotContain(DCRuleKey.AnimalCarryingCalf, fresh.Warnings);
            Assert.False(EventRuleCheckContext.Validate(StandardEventCode.FRESH, Cow(0, conceived: true, dry: true), rules).HasErrors);

            Assert.Equal(new[] { DCRuleKey.AnimalNotPregnant }, EventRuleCheckContext.Validate(StandardEventCode.DRY, Cow(250), rules).Warnings);
            Assert.Equal(new[] { DCRuleKey.AnimalAlreadyDry }, EventRuleCheckContext.Validate(StandardEventCode.DRY, Cow(0, conceived: true, dry: true), rules).Warnings);
        }
    }
}
