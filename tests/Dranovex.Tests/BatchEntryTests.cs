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
    [Collection("app")]
    public class BatchEntryTests
    {
        private readonly AppFixture _app;
        public BatchEntryTests(AppFixture app) => _app = app;

        private async Task<EventEntryViewModel> OpenEvent(string name)
        {
            await DairyTests.OpenDairy101(_app);
            _app.Host.Tab(3);
            var batch = (BatchEntryViewModel)await _app.Page("BatchEntryViewModel");
            await _app.Until(() => batch.List.Count, n => n > 0);
            await _app.Host.Tap("SelectEventCommand", "@List[" + batch.List.ToList().FindIndex(e => e.EventName == name) + "]");
            return (EventEntryViewModel)await _app.Screen("EventEntryViewModel");
        }

        private async Task<CowSearchViewModel> Search(string cow)
        {
            await _app.Host.Tap("AddFemaleCommand");
            var search = (CowSearchViewModel)await _app.Screen("CowSearchViewModel");
            _app.Host.Set("SearchBy", cow);
            var row = await _app.Until(() => search.SearchResults.ToList().FindIndex(c => c.CowNumber.ToString() == cow), i => i >= 0);
            await _app.Host.Tap("SelectCowCommand", $"@SearchResults[{row}]");
            return search;
        }

        private async Task Cell(EventItemChangeViewModel row, string label, string screen)
        {
            await row.SelectCellCommand.ExecuteAsync(row.Cells.ToList().FindIndex(c => c.Label == label));
            await _app.Screen(screen);
        }

        [Fact]
        public async Task BatchEntry_WarnsOnAFreshCowFillsTheItemsThroughThePickersAndSendsTheEvent()
        {
            var entry = await OpenEvent("BRED");
            // Cow 102 freshened 31 days ago: the rules warn, and declining leaves her out.
            await Search("102");
            var warning = (MorpheusDialogViewModel)await _app.Screen("MorpheusDialogViewModel");
            Assert.Contains("fresh", warning.Configuration.Description);
            await _app.Host.Tap("SecondaryActionCommand");
            await _app.Screen("CowSearchViewModel");
            await _app.Host.Back();
            await _app.Screen("EventEntryViewModel");
            Assert.Empty(entry.Events);

            await Search("105");
            var row = await _app.Until(() => entry.Events.FirstOrDefault(), r => r != null);
            Assert.False(row.ToBeProcessed);
            await Cell(row, "Date", "DatePickerViewModel");
            await _app.Host.Tap("SelectDateCommand", DateTime.Today.ToString("yyyy-MM-dd"));
            await Cell(row, "Time", "TimePickerViewModel");
            var picker = (Dranovex.Mobile.Android.Utilities.TimePickerView)Android.App.Activity.Top;
            (picker.TimePickerEntry.Hour, picker.TimePickerEntry.Minute) = (7, 5);
            picker.ButtonOk.PerformClick();
            await Cell(row, "Sire", "SireSearchViewModel");
            var sires = (SireSearchViewModel)_app.Host.Screen;
            _app.Host.Set("CowNumberFilter", "GOLD");
            await _app.Until(() => sires.SearchResults.Count, n => n > 0);
            await _app.Host.Tap("SelectAnimalCommand", "@SearchResults[0]");
            await Cell(row, "Technician", "EventOptionsViewModel");
            await _app.Host.Tap("SelectOptionCommand", "@Options[0]");
            await Cell(row, "Remark", "EditEntryDialogViewModel");
            ((EditEntryDialogViewModel)_app.Host.Screen).Configuration.Description = "AI AM";
            await _app.Host.Tap("SecondaryActionCommand");
            await _app.Screen("EventEntryViewModel");
            Assert.Equal(new[] { "07:05", "7HO1234", "Alice", "AI AM" }, new[] { "Time", "Sire", "Technician", "Remark" }.Select(l => row.Cells.First(c => c.Label == l).Title));
            Assert.True(await _app.Until(() => entry.HasChangesToBeProcessed, r => r));

            var processing = _app.Host.Tap("ProcessChangesCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await _app.Host.Tap("SecondaryActionCommand");
            await processing;
            var bred = Assert.Single(_app.Store.Herds[101].Cows.First(c => c.Cow.CowNumber == 105).Events, e => e.EventName == "BRED");
            Assert.Equal("AI AM", bred.Remark);
            Assert.Empty(entry.Events);
        }

        private static Cow Cow(int daysInMilk = 0, bool conceived = false, bool dry = false, int lactation = 1) => new Cow
        {
            CowNumber = 7, AgeInDays = 1200, CurrentLactation = lactation, DaysInMilk = daysInMilk, FreshDate = DateTimeOffset.Now.AddDays(-daysInMilk),
            ConceptionDate = conceived ? DateTimeOffset.Now.AddDays(-270) : null, DryDate = dry ? DateTimeOffset.Now.AddDays(-50) : null, DaysCarriedCalf = conceived ? 270 : 0
        };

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
