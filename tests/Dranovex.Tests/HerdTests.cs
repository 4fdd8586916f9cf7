/*
 * Drives the signed-in app through dairy 101's herd: the cow search on the home tab, the herd list
 * and its filters, the cow card tabs, adding events, editing items, and adding animals. It also
 * checks the input dialog's validation directly. Screens are reached by tapping bound commands on
 * the shared host, and results are polled with Until. Tests that write to the backend herd either
 * save a copy of the cow or note the cow count first, and restore it in finally. That leaves the
 * six seeded cows for the next test. Search, OpenCard, CardTab and RefreshHerd are the shared
 * steps the tests build on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;
using Dranovex.Mobile.Application.ViewModels.Cohs.EditCowItem;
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



        /// <summary>
        /// Opens the cow search from the home tab and types the text.
        /// </summary>
        private async Task<CowSearchViewModel> Search(string text)
        {
            await _app.Host.Tap("SearchCowCommand");
            var search = (CowSearchViewModel)await _app.Screen("CowSearchViewModel");
            _app.Host.Set("SearchBy", text);
            // The wait ends once every result was made for this text, which skips results left
            // from an earlier search, or once the search reports no match. && binds tighter than
            // ||, so the two cases are separate.
            await _app.Until(() => search.SearchResults.Count > 0 && search.SearchResults.All(r => r.SearchBy == text) || !search.ResultsFound, done => done);
            return search;
        }

        [Fact]
        public async Task HomeSearch_OpensTheCowCardByNumberAndByTagAndSaysWhenNoneMatches()
        {
            await _app.OpenDairy101();
            // Cow numbers are searched by default, so "103" finds cow 103 first.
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
            var visible = await _app.Until(() => search.IdentityFilters?.ToList().FindIndex(f => f.ItemDefinition.StandardItemNumber == (int)Dranovex.Models.Herd.StandardItemNumber.VISID) ?? -1, i => i >= 0);
            await _app.Host.Tap("SelectAnimalFilterCommand", "@IdentityFilters[" + visible + "]");
            await _app.Until(() => search.GetCurrentIdentifierSelected?.StandardItemNumber, n => n == (int)Dranovex.Models.Herd.StandardItemNumber.VISID);
            // The filter re-runs the last search (debounced); it ends before the next one is typed.
            await Task.Delay(300);
            _app.Host.Set("SearchBy", "V104");
            await _app.Until(() => search.SearchResults.FirstOrDefault()?.CowNumber, n => n == 104);
            await _app.Host.Tap("SelectCowCommand", "@SearchResults[0]");
            card = (CowCardViewModel)await _app.Screen("CowCardViewModel");
            Assert.Equal(104, card.CowCardHeader.Cow.Cow.CowNumber);
            await _app.Host.Back();
            await _app.Screen("HomeTabViewModel");

            // A tag read on the connected reader opens its cow's card; an unknown one says it matches no cow.
            await _app.ConnectReader();
            // The tag is read as if from the connected reader, and it belongs to cow 102.
            _app.Host.Scan("840003002");
            card = (CowCardViewModel)await _app.Screen("CowCardViewModel");
            // The header's cow is null until loaded, hence the null-conditional access.
            Assert.Equal(102, await _app.Until(() => card.CowCardHeader.Cow?.Cow.CowNumber, n => n == 102));
            await _app.Host.Back();
            await _app.Screen("HomeTabViewModel");
            _app.Host.Scan("999000999");
            var dialog = (MorpheusDialogViewModel)await _app.Screen("MorpheusDialogViewModel");
            Assert.Equal(Dranovex.Mobile.Application.LocalizedResources.RfId_NoMatchFoundTitle, dialog.Configuration.Title);
            // The primary action closes the no-match dialog and returns to the home tabs.
            await _app.Host.Tap("PrimaryActionCommand");
            await _app.Screen("HomeTabViewModel");
        }

        [Fact]
        public async Task HerdList_CountsSearchesAndFiltersTheHerd()
        {
            await _app.OpenDairy101();
            _app.Host.Tab(1);
            var herd = (HerdViewModel)await _app.Page("HerdViewModel");
            await _app.Until(() => herd.Cows.Count, n => n == 6);
            // All six seeded cows are counted before any filter is applied.
            Assert.Equal(6, herd.TotalAnimals);

            // With no identity pill picked, the text is matched against cow numbers.
            _app.Host.Set("CowNumberFilter", "103");
            Assert.Equal(103, Assert.Single(await _app.Until(() => herd.Cows.ToList(), c => c.Count == 1)).CowNumber);
            Assert.Equal(1, herd.CurrentAnimals);
            // The name pill matches barn names by their start, whatever the case.
            await _app.Host.Tap("SelectAnimalFilterCommand", "@IdentityFilters[" + herd.IdentityFilters.ToList().FindIndex(f => f.ItemDefinition.StandardItemNumber == (int)Dranovex.Models.Herd.StandardItemNumber.BNAME) + "]");
            _app.Host.Set("CowNumberFilter", "lu");
            // The list order is not fixed, so the numbers are sorted before comparing. Only cows
            // 104 and 106 have barn names starting with "lu".
            Assert.Equal(new[] { 104, 106 }, (await _app.Until(() => herd.Cows.ToList(), c => c.Count == 2)).Select(c => c.CowNumber).OrderBy(n => n));
            // Clearing the text brings back all six cows.
            _app.Host.Set("CowNumberFilter", "");
            await _app.Until(() => herd.Cows.Count, n => n == 6);
            // A tap on the EID pill of the herd tab selects that identifier: the search matches electronic ids.
            _app.Host.Click("pill_layout" + (herd.IdentityFilters.ToList().FindIndex(f => f.ItemDefinition.StandardItemNumber == (int)Dranovex.Models.Herd.StandardItemNumber.EID) + 1));
            // Only cow 105 has an electronic id containing "3005".
            _app.Host.Set("CowNumberFilter", "3005");
            Assert.Equal(105, Assert.Single(await _app.Until(() => herd.Cows.ToList(), c => c.Count == 1)).CowNumber);
            _app.Host.Set("CowNumberFilter", "");
            await _app.Until(() => herd.Cows.Count, n => n == 6);

            await _app.Host.Tap("GoToFiltersCommand");
            var filters = (HerdFilterViewModel)await _app.Screen("HerdFilterViewModel");
            // Two cows are open before any filter is on.
            Assert.Equal(2, filters.ReproFilters.First(f => f.ReproductionCode == ReproductionCode.Open).FilteredCount);
            foreach (var code in new[] { ReproductionCode.Open, ReproductionCode.Pregnant })
                _app.Host.Set($"ReproFilters[{filters.ReproFilters.ToList().FindIndex(f => f.ReproductionCode == code)}].IsEnabled", "true");
            // The summary text starts with the match count. Two open cows plus one pregnant cow
            // give "3 ".
            Assert.StartsWith("3 ", filters.FilteredResults);
            await _app.Host.Tap("ApplyFiltersCommand");
            await _app.Screen("HomeTabViewModel");
            Assert.Equal(new[] { 101, 105, 106 }, (await _app.Until(() => herd.Cows.ToList(), c => c.Count == 3)).Select(c => c.CowNumber).OrderBy(n => n));
            // FiltersCount counts the two enabled filters, while TotalAnimals still counts the
            // whole herd.
            Assert.Equal(2, herd.FiltersCount);
            Assert.Equal(6, herd.TotalAnimals);
        }

        /// <summary>
        /// Picks the card tab that shows view model T and returns that page. The cast goes through
        /// object because T is only constrained to a class.
        /// </summary>
        private async Task<T> CardTab<T>(CowCardViewModel card) where T : class
        {
            _app.Host.Tab(card.PageTypes.IndexOf(typeof(T)));
            return (T)(object)await _app.Page(typeof(T).Name);
        }

        [Fact]
        public async Task CowCard_ShowsEachTabOfTheCowAndStepsToTheNextAndPreviousCow()
        {
            await _app.OpenDairy101();
            _app.Host.Tab(1);
            var herd = (HerdViewModel)await _app.Page("HerdViewModel");
            await _app.Until(() => herd.Cows.Count, n => n == 6);
            await _app.Host.Tap("SelectCowCommand", "@Cows[" + herd.Cows.ToList().FindIndex(c => c.CowNumber == 103) + "]");
            var card = (CowCardViewModel)await _app.Screen("CowCardViewModel");
            // Selecting from the herd list is tracked as an Event_AnimalList_Select log line.
            Assert.Contains(_app.Logged, l => l.StartsWith("[jni] track.") && l.EndsWith(" Event_AnimalList_Select"));

            var items = await CardTab<CowItemsViewModel>(card);
            await _app.Until(() => items.Items.SelectMany(s => s.Items).Count(), n => n > 0);
            // Items load in sections, so they are flattened before looking for the barn name.
            Assert.Contains(items.Items.SelectMany(s => s.Items), i => i.Value == "ROSIE");

            var events = await CardTab<CowEventsViewModel>(card);
            // The events tab lists BRED before FRESH.
            Assert.Equal(new[] { "BRED", "FRESH" }, (await _app.Until(() => events.Events.ToList(), e => e.Count == 2)).Select(e => e.Event.Name));

            // The chart shows milk on the left and the chosen series on the right, oldest test first.
            var tests = await CardTab<CowTestDaysViewModel>(card);
            await _app.Until(() => tests.TestDays.Count, n => n == 4);
            // Four test days with their milk values, oldest first.
            Assert.Equal(new[] { 45.5m, 41m, 39.5m, 38m }, await _app.Until(() => tests.Graph.LeftAxisValues.Item2.Cast<decimal>().ToList(), v => v.Count == 4));
            await _app.Host.Tap("ShowAxisSelectionCommand");
            var axes = (CowTestDaysAxisSelectionViewModel)await _app.Screen("CowTestDaysAxisSelectionViewModel");
            // Picks protein percentage for the right axis by its index in the axis list.
            await _app.Host.Tap("SelectAxisItemCommand", "@AxisItems[" + axes.AxisItems.ToList().FindIndex(a => a.AxisType == Dranovex.Mobile.Application.Graphs.TestDaysChartDefinition.Axis.ProteinPercentage) + "]");
            await _app.Host.Tap("ConfirmCommand");
            await _app.Screen("CowCardViewModel");
            // Protein is 3.1 on all four test days.
            Assert.Equal(new[] { 3.1m, 3.1m, 3.1m, 3.1m }, tests.Graph.RightAxisValues.Item2.Cast<decimal>());

            var lacts = await CardTab<CowPrevLactsViewModel>(card);
            // The totals are summed once the rows are in.
            await _app.Until(() => lacts.Items.Count, n => n == 2);
            // The two previous lactations together make 19500.
            Assert.Equal(19500, await _app.Until(() => lacts.TotalMilk, t => t == 19500));

            var daily = await CardTab<CowDailyViewModel>(card);
            // One row a milking shift, over the days up to the last one milked.
            Assert.Equal(2, await _app.Until(() => daily.Items.Count, n => n == 2));
            // The last milked day in the seed data.
            Assert.Equal(new DateTime(2024, 5, 31), daily.LastDate.Date);

            var tasks = await CardTab<CowOpenTasksViewModel>(card);
            // The cow has two open tasks.
            Assert.Equal(2, await _app.Until(() => tasks.OpenTasks.Count, n => n == 2));

            // Each tab shown reaches Pendo with its event name.
            foreach (var tab in new[] { "Items", "Events", "TestDays", "PrevLacts", "Daily", "Tasks" })
                Assert.Contains(_app.Logged, l => l.StartsWith("[jni] track.") && l.EndsWith(" Event_CowCard_" + tab + "_Tab"));

            // The header's arrows (no activity of Dranovex.Mobile.Android binds them, so the test taps them) step through the herd list.
            card.CowCardHeader.ShowNextCow.Execute(null);
            Assert.Equal(104, await _app.Until(() => card.CowCardHeader.Cow.Cow.CowNumber, n => n == 104));
            card.CowCardHeader.ShowPreviousCow.Execute(null);
            Assert.Equal(103, await _app.Until(() => card.CowCardHeader.Cow.Cow.CowNumber, n => n == 103));

            // Stepped to 102 (the card takes the cow after a short pause), the Daily tab shows her two milkings.
            card.CowCardHeader.ShowPreviousCow.Execute(null);
            var navigation = MvvmCross.Mvx.IoCProvider.Resolve<Dranovex.Mobile.Application.Navigation.IMorpheusNavigationService>();
            // Waits until the navigation service holds cow 102's record, Id 9002, before opening
            // the Daily tab again, so the tab reads her data and not 103's.
            await _app.Until(() => navigation.CurrentCow.Cow.Id, id => id == 9002);
            daily = await CardTab<CowDailyViewModel>(card);
            // Polls until the first row shows 36.8, because the rows from the previous cow can
            // still be on screen.
            await _app.Until(() => daily.Items.FirstOrDefault()?.DailyMilkProduction.Average.Total, t => t == 36.8m);
            Assert.Equal(new[] { 36.8m, 36.8m }, daily.Items.Select(r => r.DailyMilkProduction.Average.Total));
            Assert.Equal(new DateTime(2024, 5, 31), daily.LastDate.Date);
        }
    
        // Opens the card of a cow from the herd list.
        private async Task<CowCardViewModel> OpenCard(int cowNumber)
        {
            await _app.OpenDairy101();
            _app.Host.Tab(1);
            var herd = (HerdViewModel)await _app.Page("HerdViewModel");
            // At least six, since another test can have added a cow to the herd by then.
            await _app.Until(() => herd.Cows.Count, n => n >= 6);
            // Taps the cow by its current index in the herd list.
            await _app.Host.Tap("SelectCowCommand", "@Cows[" + herd.Cows.ToList().FindIndex(c => c.CowNumber == cowNumber) + "]");
            return (CowCardViewModel)await _app.Screen("CowCardViewModel");
        }

        [Fact]
        public async Task CowCard_AnAddedEventReachesTheBackend()
        {
            var herd = _app.Store.Herds[101];
            var at = herd.Cows.FindIndex(c => c.Cow.CowNumber == 104);
            // Keeps a copy of cow 104's backend record and puts it back in finally, removing the
            // added event.
            var saved = DranovexApi.Store.As<DranovexApi.CowRec>(herd.Cows[at]);
            try
            {
                await OpenCard(104);
                await _app.Host.Tap("GoToAddEventCommand");
                var events = (Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist.VetlistEventListViewModel)await _app.Screen("VetlistEventListViewModel");
                await _app.Until(() => events.List.Count, n => n > 0);
                // Picks the vaccination event from the list by its name.
                await _app.Host.Tap("SelectEventCommand", "@List[" + events.List.ToList().FindIndex(e => e.EventName == "VACC") + "]");
                var add = (Dranovex.Mobile.Application.ViewModels.BatchEntries.AddEventViewModel)await _app.Screen("AddEventViewModel");
                // The screen holds its event once the cow is fetched.
                await _app.Until(() => add.Events.Count, n => n == 1);
                await _app.Host.Tap("SaveCommand");
                // Polls the backend cow for one VACC event dated today, which shows the save
                // reached the store.
                Assert.Equal(1, await _app.Until(() => herd.Cows[at].Events.Count(e => e.EventName == "VACC" && e.EventDate.Date == DateTime.Today), n => n == 1));
            }
            finally { herd.Cows[at] = saved; }
        }

        [Fact]
        public async Task EditCowItems_SavesTheChangedPenAndRemarkAndRefusesAValueOutOfRange()
        {
            // The backend's cow is put back afterwards, for the tests that read the herd as seeded.
            var herd = _app.Store.Herds[101];
            // The copy is put back at its Id's current index in finally.
            var saved = DranovexApi.Store.As<DranovexApi.CowRec>(herd.Cows.First(c => c.Cow.CowNumber == 106));
            try
            {
                var card = await OpenCard(106);
                await _app.Host.Tap("GoToCowItemEditorCommand");
                var editor = (CowItemEditorViewModel)await _app.Screen("CowItemEditorViewModel");
                await _app.Until(() => editor.ItemDefinitions.Count, n => n > 0);
                // Builds an item's binding path from its name at call time, so it follows the
                // editor's current list.
                string Row(string name) => "@ItemDefinitions[" + editor.ItemDefinitions.ToList().FindIndex(i => i.ItemDefinition.ItemName == name) + "]";

                await _app.Host.Tap("SelectItemCommand", Row("PEN"));
                var pens = (EventOptionsViewModel)await _app.Screen("EventOptionsViewModel");
                // Picks pen 5 from the options by its shown value.
                await _app.Host.Tap("SelectOptionCommand", "@Options[" + pens.Options.ToList().FindIndex(o => o.ValueDisplay == "5") + "]");
                await _app.Screen("CowItemEditorViewModel");
                await _app.Host.Tap("SelectItemCommand", Row("REM"));
                var dialog = (EditEntryDialogViewModel)await _app.Screen("EditEntryDialogViewModel");
                _app.Host.Set("Configuration.Description", "LAME LEFT");
                // The secondary action confirms the remark and returns to the editor.
                await _app.Host.Tap("SecondaryActionCommand");
                await _app.Screen("CowItemEditorViewModel");

                // A cow number under the item's minimum is refused: the dialog shows the error and keeps OK off.
                await _app.Host.Tap("SelectItemCommand", Row("ID"));
                dialog = (EditEntryDialogViewModel)await _app.Screen("EditEntryDialogViewModel");
                Assert.Equal(1, Convert.ToInt32(dialog.Configuration.Constraint.MinimumValue));
                // Set directly on the configuration, so validation runs on the setter without
                // going through the host.
                dialog.Configuration.Description = "0";
                Assert.True(dialog.Configuration.ShowError && dialog.Configuration.DisableOk);
                // The primary action leaves the dialog without saving the refused value.
                await _app.Host.Tap("PrimaryActionCommand");
                await _app.Screen("CowItemEditorViewModel");
                // Only PEN and REM are marked as edited. The refused ID value left no edit behind.
                Assert.Equal(new[] { "PEN", "REM" }, editor.ItemDefinitions.Where(i => i.IsEdited).Select(i => i.ItemDefinition.ItemName).OrderBy(n => n));

                // Done saves the edits to the backend and returns to the card.
                await _app.Host.Tap("DoneCommand");
                card = (CowCardViewModel)await _app.Screen("CowCardViewModel");
                var cow = herd.Cows.First(c => c.Cow.Id == saved.Cow.Id);
                Assert.Equal(5, cow.Cow.PenNumber);
                // The cow number is unchanged, since the 0 typed for it was refused.
                Assert.Equal(106, cow.Cow.CowNumber);
                Assert.Equal("LAME LEFT", cow.Items.First(i => i.ItemNumber == 21).DisplayValue);
                var items = await CardTab<CowItemsViewModel>(card);
                var shown = await _app.Until(() => items.Items.SelectMany(s => s.Items).ToList(), l => l.Any(i => i.Value == "LAME LEFT"));
                // The card's items tab shows the new pen as well as the remark.
                Assert.Equal("5", shown.First(i => i.Title == "PEN").Value);
                // A successful save shows a Success toast.
                Assert.Contains(_app.Logged, l => l.StartsWith("[toast] Success"));
            }
            finally
            {
                herd.Cows[herd.Cows.FindIndex(c => c.Cow.Id == saved.Cow.Id)] = saved;
            }
        }

        [Fact]
        public async Task AddAnimal_CreatesTheNextCowNumberWithItsSourceFarmAndItIsFoundBySearch()
        {
            var herd = _app.Store.Herds[101];
            var before = herd.Cows.Count;
            try
            {
                var home = await _app.OpenDairy101();
                var add = await _app.OpenAddAnimal();
                // The cow number is the herd's next one and the breed its default.
                Assert.Equal("107", add.RequiredItems[0].DisplayValue);
                Assert.Equal("HO", add.RequiredItems.First(i => i.Label == LocalizedResources.Add_Animal_Breed).Value);
                // Fills the form with the source farm name given here.
                await _app.FillAddAnimal(add, "Heifer ranch");
                // The package dates are whole seconds: the new one must be dated later than the one loaded.
                await Task.Delay(1100);
                await _app.Host.Tap("AddAnimalCommand");
                await _app.Screen("HomeTabViewModel");
                // Skip(before) leaves only cows appended by this test, and Single checks there is
                // exactly one.
                var cow = Assert.Single(herd.Cows.Skip(before)).Cow;
                // Four fields compared at once: number, pen, reproduction code and source farm id.
                Assert.Equal((107, (ushort)2, (byte)Dranovex.Models.Herd.ReproductionCode.Open, (ulong?)72), (cow.CowNumber, cow.PenNumber, cow.ReproductionCode, cow.SourceFarmId));
                Assert.Contains(_app.Logged, l => l.StartsWith("[toast] AnimalAdded"));

                // The herd's new package is loaded from the options page; the search then finds the cow.
                Assert.Equal(1, await _app.Until(() => home.NotificationCount, n => n == 1));
                await RefreshHerd(herd);
                _app.Host.Tab(0);
                var search = await Search("107");
                Assert.Equal(107, Assert.Single(search.SearchResults).CowNumber);
            }
            finally
            {
                // Removes every cow appended after the noted count, putting the herd back to its
                // seeded size.
                herd.Cows.RemoveRange(before, herd.Cows.Count - before);
            }
        }

        // Loads the herd's new package from the options page.
        private async Task RefreshHerd(DranovexApi.Herd herd)
        {
            _app.Host.Tab(4);
            var options = (OptionsViewModel)await _app.Page("OptionsViewModel");
            await _app.Host.Tap("SelectOptionCommand", "@Options[" + options.Options.ToList().FindIndex(o => o.Option == MoreMenuOption.RefreshHerd) + "]");
            var navigation = MvvmCross.Mvx.IoCProvider.Resolve<Dranovex.Mobile.Application.Navigation.IMorpheusNavigationService>();
            // Waits until the loaded package's ETag names the herd's current version, which shows
            // the newest package is in.
            await _app.Until(() => navigation.CurrentDairySummary.HerdPackageMetadata?.ETag, e => e == $"\"101-{herd.Version}\"");
        }

        [Fact]
        public async Task AddAnimal_AHeiferIsInNoReproductionFilter()
        {
            var herd = _app.Store.Herds[101];
            var before = herd.Cows.Count;
            try
            {
                await _app.OpenDairy101();
                var add = await _app.OpenAddAnimal();
                // Switches the form to a heifer before it is filled.
                await _app.Host.Tap("SelectHeiferTypeCommand");
                await _app.FillAddAnimal(add);
                // Waits over a second, so the new package carries a later whole-second date than
                // the loaded one.
                await Task.Delay(1100);
                await _app.Host.Tap("AddAnimalCommand");
                await _app.Screen("HomeTabViewModel");
                await RefreshHerd(herd);
                _app.Host.Tab(1);
                var list = (HerdViewModel)await _app.Page("HerdViewModel");
                // Polls until the refreshed list holds cow 107.
                var heifer = await _app.Until(() => list.Cows.FirstOrDefault(c => c.CowNumber == 107), c => c != null);
                await _app.Host.Tap("GoToFiltersCommand");
                var filters = (HerdFilterViewModel)await _app.Screen("HerdFilterViewModel");
                // No reproduction filter evaluates to true for the heifer, so none of them would
                // show her.
                Assert.DoesNotContain(filters.ReproFilters, f => f.Evaluate(heifer));
            }
            finally
            {
                herd.Cows.RemoveRange(before, herd.Cows.Count - before);
            }
        }

        /// <summary>
        /// The constraint allows 1 to 99. 0 and 100 fall outside, 1 and 99 are the accepted bounds,
        /// and "-05" and "5x" are refused too.
        /// </summary>
        [Theory]
        [InlineData("0", true)]
        [InlineData("1", false)]
        [InlineData("99", false)]
        [InlineData("100", true)]
        [InlineData("-05", true)]
        [InlineData("5x", true)]
        public void ItemValue_OutsideTheIntegerConstraintIsRefused(string typed, bool refused)
        {
            var entry = new DialogInputParameters { ValueType = Dranovex.Models.Herd.ItemValueType.Integer, Constraint = new Dranovex.Mobile.Data.Entities.ItemConstraints { MinimumValue = 1, MaximumValue = 99 } };
            // Setting Description runs the validation that sets ShowError and DisableOk.
            entry.Description = typed;
            // Both flags are always set together, to the same value.
            Assert.Equal((refused, refused), (entry.ShowError, entry.DisableOk));
        }

        [Fact]
        public void ItemValue_TextLongerThanTheConstraintIsCut()
        {
            var entry = new DialogInputParameters { ValueType = Dranovex.Models.Herd.ItemValueType.String, Constraint = new Dranovex.Mobile.Data.Entities.ItemConstraints { MaximumLength = 8 } };
            // "LAME LEFT HIND" has 14 characters, and a maximum length of 8 keeps only "LAME LEF".
            entry.Description = "LAME LEFT HIND";
            Assert.Equal("LAME LEF", entry.Description);
        }
    }
}
