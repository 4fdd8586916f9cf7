/*
 * Drives the app's worklist screens end to end through one shared app fixture. A test opens dairy
 * 101 with a reader connected and goes to the worklists page. It then taps commands on view models
 * and scans tags. Afterwards it checks what the screens hold, the sounds logged and what the fake
 * backend store received. OpenLists, OpenPen, Read, MarkedAndOpenedAgain and OpenAgain chain these
 * steps. Tests that change a list's backend state run inside Keeping, which puts that list, the
 * herd's cows and connectivity back afterwards. Tests share the store, so counts can include
 * changes that earlier tests left on list 601.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Data.Entities;
using Xunit;

namespace Dranovex.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection share one AppFixture instance and run one after another,
    /// not in parallel.
    /// </summary>
    [Collection("app")]
    public class WorklistTests
    {
        /// <summary>
        /// Gives access to the running app host, the fake backend store with its request record,
        /// and the log of sounds and reports.
        /// </summary>
        private readonly AppFixture _app;

        public WorklistTests(AppFixture app) => _app = app;


        /// <summary>
        /// Opens dairy 101, connects the reader and selects tab 2. It returns the worklists page
        /// only after at least five lists have their details downloaded, so callers can open a list
        /// without racing the download.
        /// </summary>
        private async Task<WorklistsViewModel> OpenLists()
        {
            await _app.OpenDairy101();
            await _app.ConnectReader();
            _app.Host.Tab(2);
            var lists = (WorklistsViewModel)await _app.Page("WorklistsViewModel");
            await _app.Until(() => lists.Lists.Count(l => l.DetailStatus == DetailStatus.Complete), n => n >= 5);
            return lists;
        }

        /// <summary>
        /// Opens the named list at the given pen number and returns its animals screen, already
        /// showing animals by EID.
        /// </summary>
        private async Task<WorklistAnimalsViewModel> OpenPen(string list, int pen)
        {
            var lists = await OpenLists();
            // A list opens once its details are downloaded.
            var row = await _app.Until(() => lists.Lists.ToList().FindIndex(l => l.Title == list && l.DetailStatus == DetailStatus.Complete), i => i >= 0);
            await _app.Host.Tap("SelectListCommand", $"@Lists[{row}]");
            var landing = (WorklistLandingViewModel)await _app.Screen("WorklistLandingViewModel");
            // The pen's index string is kept because the same pen is tapped again below after the
            // filter is chosen.
            var index = "@Pens[" + landing.Pens.ToList().FindIndex(p => p.PenNumber == pen) + "]";
            await _app.Host.Tap("SelectPenCommand", index);
            var animals = (WorklistAnimalsViewModel)await _app.Screen("WorklistAnimalsViewModel");
            // The animals show the EID, the identifier a tag read is matched with; the pen is
            // opened again to show them by it.
            await _app.Host.Tap("SelectAnimalFilterCommand", "@IdentityFilters[" + animals.IdentityFilters.ToList().FindIndex(f => f.ItemDefinition.StandardItemNumber == (int)Dranovex.Models.Herd.StandardItemNumber.EID) + "]");
            // The model returned is the one from the second opening, not `animals`, which was only
            // used to choose the filter.
            await _app.Host.Back();
            await _app.Screen("WorklistLandingViewModel");
            await _app.Host.Tap("SelectPenCommand", index);
            return (WorklistAnimalsViewModel)await _app.Screen("WorklistAnimalsViewModel");
        }

        // Reads a tag and waits until it selects its animal.
        private async Task Read(WorklistAnimalsViewModel animals, string tag, int cowNumber)
        {
            // SelectedAnimal is null until the read matches an animal, so the wait sees null until
            // the expected cow number appears.
            _app.Host.Scan(tag);
            await _app.Until(() => animals.SelectedAnimal?.CowNumber, n => n == cowNumber);
        }

        /// <summary>
        /// Looks up the backend record of herd 101's worklist with this id; First throws if the id
        /// is absent.
        /// </summary>
        private DranovexApi.WorklistRec List(ulong id) => _app.Store.Herds[101].Worklists.First(w => w.Id == id);

        [Fact]
        public async Task Overview_ShowsTheOpenListsWithTheirCounts()
        {
            var lists = await OpenLists();
            // Only lists with ids above 600 are compared, the range of the test lists 601 to 605.
            var shown = lists.Lists.Where(l => l.OpenWorklist.Id > 600).ToList();
            var open = _app.Store.Herds[101].Worklists.Where(w => !w.Closed).ToList();
            // Both sides are sorted, so only the set of titles matters, not the order the page
            // shows them in.
            Assert.Equal(open.Select(w => w.ListName).OrderBy(n => n), shown.Select(l => l.Title).OrderBy(n => n));
            Assert.Contains(shown, l => l.ListType == WorklistType.Veterinary);
            Assert.Contains(shown, l => l.ListType == WorklistType.Hospital);
            foreach (var l in shown)
                Assert.Equal(_app.Store.Herds[101].Status(List(l.OpenWorklist.Id)).TodoCount, l.OpenWorklist.TodoCount);
        }

        [Fact]
        public async Task ATagRead_SelectsItsAnimal_AndMarkingItDoneSendsItsChange() => await Keeping(601, async () =>
        {
            // The test pairs tag 840003003 with cow 103 and with backend cow id 9003, which the
            // change is checked for below.
            var animals = await OpenPen("PREG CHECK", 1);
            await Read(animals, "840003003", 103);
            Assert.Contains("[sound] needed_cow", _app.Logged);
            await _app.Host.Tap("MarkAnimalDoneCommand");
            // Marking done saves the change and goes back to the pens.
            await _app.Screen("WorklistLandingViewModel");
            Assert.Contains(animals.DoneAnimals, a => a.CowNumber == 103);
            // The done change must reach the backend and must not be marked deleted.
            Assert.Contains(List(601).Changes, c => c.DairyCowId == 9003 && !c.IsDeleted);
        });

        [Fact]
        public async Task ATagReadAnimal_PutInTheQueue_WaitsThere() => await Keeping(601, async () =>
        {
            var animals = await OpenPen("PREG CHECK", 1);
            await Read(animals, "840003001", 101);
            await _app.Host.Tap("MarkAnimalQueuedCommand");
            await _app.Screen("WorklistLandingViewModel");
            // Equal on the sequence requires the queue to hold cow 101 and nothing else.
            Assert.Equal(new[] { 101 }, animals.QueuedAnimals.Select(a => a.CowNumber));
            Assert.DoesNotContain(101, animals.ToDoAnimals.Select(a => a.CowNumber));
        });

        [Fact]
        public async Task UndoOfADeliveredAnimal_PutsHerBackToDo_AndItsChangeIsDeletedWhenTheListIsOpenedAgain() => await Keeping(605, async () =>
        {
            // The request count before the test lets the last assertion look only at requests made
            // during it.
            var heard = _app.Store.Requests.Count;
            var animals = await MarkedAndOpenedAgain(await OpenPen("FRESH CHECKS", 2), "840003002", 102, 2);
            // Delivered: the backend's answer, her change, is kept on the phone.
            var db = MvvmCross.Mvx.IoCProvider.Resolve<Dranovex.Mobile.Data.Context.LocalDbContext>();
            // Waits until the local database holds her undeleted change for list 605, that is,
            // until the send was delivered.
            await _app.Until(() => db.WorklistChanges.Exists(c => c.DairyCowId == 9002 && c.HerdWorklistId == 605 && !c.IsDeleted), kept => kept);
            await Read(animals, "840003002", 102);
            // A change read back from the backend is Open, which the undo takes for one never sent.
            Assert.Equal(ChangeStatus.Open, animals.SelectedAnimal.Status);
            // The undo is not awaited yet because it waits on the dialog. The dialog is answered
            // with its secondary action first, and only then is the undo awaited.
            var undo = _app.Host.Tap("UndoCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await _app.Host.Tap("SecondaryActionCommand");
            await undo;
            // She is to do again at once; opening the list from the overview sends the deletion of her undone change.
            Assert.Contains(102, animals.ToDoAnimals.Select(a => a.CowNumber));
            Assert.DoesNotContain(102, animals.DoneAnimals.Select(a => a.CowNumber));
            // The pen is reached again through the overview, the path that sends the deletion.
            animals = await OpenAgain("FRESH CHECKS", 2);
            // Until returns the last value it saw, here false once no undeleted change for cow
            // 9002 is left on the backend.
            Assert.False(await _app.Until(() => List(605).Changes.Any(c => c.DairyCowId == 9002 && !c.IsDeleted), kept => !kept));
            Assert.Contains(102, await _app.Until(() => animals.ToDoAnimals.Select(a => a.CowNumber).ToList(), todo => todo.Contains(102)));
            // Nothing of it stays on the phone to be sent again, and the backend was asked to delete it once.
            Assert.False(await _app.Until(() => db.WorklistChanges.Exists(c => c.DairyCowId == 9002 && c.HerdWorklistId == 605) || db.WorklistChangeQueue.Exists(c => c.DairyCowId == 9002 && c.WorklistId == 605), kept => !kept));
            // Single requires exactly one change of cow 9002 on the backend. It is the deleted
            // one, and its id forms the expected request path.
            var id = List(605).Changes.Single(c => c.DairyCowId == 9002).Id;
            // The request record is copied with ToArray before skipping the earlier ones. The
            // trailing space keeps a longer id from matching as a prefix, so id 12 does not match
            // a request for id 123.
            Assert.Single(_app.Store.Requests.ToArray().Skip(heard), r => r.StartsWith($"DELETE /api/dairies/101/worklists/605/changes/{id} "));
        });

        // Goes back to the overview and opens the list's pen again.
        private async Task<WorklistAnimalsViewModel> OpenAgain(string list, int pen)
        {
            // Two backs lead from the animals screen to the landing and then to the home tab.
            // Unlike OpenPen, this does not wait for details or change the filter.
            await _app.Host.Back();
            await _app.Screen("WorklistLandingViewModel");
            await _app.Host.Back();
            await _app.Screen("HomeTabViewModel");
            var lists = (WorklistsViewModel)await _app.Page("WorklistsViewModel");
            // The row is found by title alone, since the list's details were downloaded when it
            // was first opened.
            await _app.Host.Tap("SelectListCommand", "@Lists[" + lists.Lists.ToList().FindIndex(l => l.Title == list) + "]");
            var landing = (WorklistLandingViewModel)await _app.Screen("WorklistLandingViewModel");
            await _app.Host.Tap("SelectPenCommand", "@Pens[" + landing.Pens.ToList().FindIndex(p => p.PenNumber == pen) + "]");
            return (WorklistAnimalsViewModel)await _app.Screen("WorklistAnimalsViewModel");
        }

        [Fact]
        public async Task DoneTab_ASwipedDoneAnimalAsksToUndoIt() => await Keeping(601, async () =>
        {
            // After the marking and reopening, cow 103 is among the done animals of PREG CHECK pen
            // 1.
            var animals = await MarkedAndOpenedAgain(await OpenPen("PREG CHECK", 1), "840003003", 103, 1);
            // The done tab shows the done animals through its fragment, where a swipe asks to undo one.
            _app.Host.Tab(1);
            // Describe gives a text dump of the screen; the pattern requires the done fragment to
            // list the tag.
            Assert.Matches("== WorklistDoneAnimalFragment: .*840003003", _app.Host.Describe());
            // The swipe goes to the row at cow 103's position in the done list.
            _app.Host.Swipe(animals.DoneAnimals.ToList().FindIndex(a => a.CowNumber == 103));
            var dialog = (MorpheusDialogViewModel)await _app.Screen("MorpheusDialogViewModel");
            Assert.Equal(LocalizedResources.Worklist_Undo, dialog.Configuration.Title);
            Assert.Equal(LocalizedResources.Worklist_Undo_Description, dialog.Configuration.Description);
            // The primary action leaves the dialog and returns to the animals screen.
            await _app.Host.Tap("PrimaryActionCommand");
            await _app.Screen("WorklistAnimalsViewModel");
        });

        [Fact]
        public async Task ScannedAnimal_NotOnTheList_Buzzes()
        {
            var animals = await OpenPen("FRESH CHECKS", 2);
            // Tag 840003006 is not on pen 2 of FRESH CHECKS, so the read only buzzes and selects
            // nothing.
            _app.Host.Scan("840003006");
            await _app.Until(() => _app.Logged.Contains("[sound] buzz"), b => b);
            Assert.Null(animals.SelectedAnimal);
        }

        [Fact]
        public async Task TappingAnAnimal_OpensItsComments()
        {
            var animals = await OpenPen("PREG CHECK", 1);
            // The to-do row of cow 101 is tapped at her index in that list.
            await _app.Host.Tap("SelectAnimalCommand", "@ToDoAnimals[" + animals.ToDoAnimals.ToList().FindIndex(a => a.CowNumber == 101) + "]");
            var comments = (AnimalCommentsViewModel)await _app.Screen("AnimalCommentsViewModel");
            Assert.Equal(101, comments.Animal.CowNumber);
        }

        // Marks the animal done by a tag read, which gives it a change (and so its list's kind), and
        // opens the pen again.
        private async Task<WorklistAnimalsViewModel> MarkedAndOpenedAgain(WorklistAnimalsViewModel animals, string tag, int cowNumber, int pen)
        {
            await Read(animals, tag, cowNumber);
            await _app.Host.Tap("MarkAnimalDoneCommand");
            var landing = (WorklistLandingViewModel)await _app.Screen("WorklistLandingViewModel");
            // The pen is found by number again, since landing rows are matched by pen number, not
            // by position.
            await _app.Host.Tap("SelectPenCommand", "@Pens[" + landing.Pens.ToList().FindIndex(p => p.PenNumber == pen) + "]");
            return (WorklistAnimalsViewModel)await _app.Screen("WorklistAnimalsViewModel");
        }

        [Fact]
        public async Task HospitalList_AScannedAnimalOpensItsDetailsWithItsActiveProtocol() => await Keeping(604, async () =>
        {
            // Marking cow 105 done in hospital pen 9 first gives her a change, so the next read of
            // her tag opens her details.
            var animals = await MarkedAndOpenedAgain(await OpenPen("HOSPITAL", 9), "840003005", 105, 9);
            _app.Host.Scan("840003005");
            var details = (HospitalAnimalDetailsViewModel)await _app.Screen("HospitalAnimalDetailsViewModel");
            Assert.Equal(105, details.WorklistAnimalsViewModel.SelectedAnimal.CowNumber);
            // Protocols load after the screen appears. The test waits for any protocol before
            // requiring exactly one.
            await _app.Until(() => details.Protocols.Count, n => n > 0);
            var protocol = Assert.Single(details.Protocols);
            Assert.Equal("Mastitis treatment", protocol.ProtocolName);
            Assert.Equal(105, details.Cow.Cow.CowNumber);
        });

        // Cow 105's details in the hospital pen, then a tag of cow 104, from another pen.
        private async Task<PenCorrectionViewModel> CorrectionOfCow104FromHospitalDetails()
        {
            // Leaves the app on the details screen of cow 105 in hospital pen 9 before cow 104's
            // tag is read.
            await MarkedAndOpenedAgain(await OpenPen("HOSPITAL", 9), "840003005", 105, 9);
            _app.Host.Scan("840003005");
            await _app.Screen("HospitalAnimalDetailsViewModel");
            // Her details are shown (she is announced done) before the next tag is read.
            await _app.Until(() => _app.Logged.Count(l => l == "[sound] done_cow"), n => n >= 2);
            // Cow 104's tag belongs to another pen, so this read opens the pen correction screen.
            _app.Host.Scan("840003004");
            return (PenCorrectionViewModel)await _app.Screen("PenCorrectionViewModel");
        }

        [Fact]
        public async Task HospitalDetails_ACowScannedFromAnotherPen_AsksForPenCorrection() => await Keeping(604, async () =>
        {
            var pen = await CorrectionOfCow104FromHospitalDetails();
            Assert.Equal(104, pen.Cow.CowNumber);
            Assert.Contains("[sound] wrong_pen", _app.Logged);
            // Keep: the details show the scanned cow, and neither this nor opening the pen
            // before any tag was read reports an error.
            await _app.Host.Tap("SelectItemCommand", "@Items[0]");
            var details = (HospitalAnimalDetailsViewModel)await _app.Screen("HospitalAnimalDetailsViewModel");
            await _app.Until(() => details.Cow?.Cow.CowNumber, n => n == 104);
            // Gives any error report a chance to be logged before the assertion that none was.
            await _app.Until(() => _app.Logged.Any(l => l.StartsWith("[firebase] exception")), e => e, 2);
            Assert.DoesNotContain(_app.Logged, l => l.StartsWith("[firebase] exception"));
        });

        [Fact]
        public async Task HospitalPen_OnceAMoveIsChosen_AScannedAnimalOfThePenAsksForItsCorrection() => await Keeping(604, async () =>
        {
            await CorrectionOfCow104FromHospitalDetails();
            // Items[1] chooses the move instead of Keep; after it, the details screen opens and
            // back returns to the pen's animals.
            await _app.Host.Tap("SelectItemCommand", "@Items[1]");
            await _app.Screen("HospitalAnimalDetailsViewModel");
            await _app.Host.Back();
            var animals = (WorklistAnimalsViewModel)await _app.Screen("WorklistAnimalsViewModel");
            // With a move chosen, rescanning cow 105 of pen 9 also asks for her correction, while
            // the screen stays on pen "9".
            _app.Host.Scan("840003005");
            var pen = (PenCorrectionViewModel)await _app.Screen("PenCorrectionViewModel");
            Assert.Equal(105, pen.Cow.CowNumber);
            Assert.Equal("9", animals.CurrentPenNumber);
        });

        [Fact]
        public async Task VetList_EventsAddedOnlineAndOfflineReachTheAnimalOnTheBackendWhenTheListIsProcessed() => await Keeping(603, async () =>
        {
            var animals = await OpenPen("VET CHECK", 2);
            var host = _app.Host;
            // Opens the event list, waits for it to load, and picks the event by name. It then
            // waits for the entry screen to hold that one event, saves, and returns to the animals
            // screen.
            async Task AddEvent(string name)
            {
                await host.Tap("AddEventCommand");
                var events = (Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist.VetlistEventListViewModel)await _app.Screen("VetlistEventListViewModel");
                await _app.Until(() => events.List?.Count ?? 0, n => n > 0);
                await host.Tap("SelectEventCommand", "@List[" + events.List.ToList().FindIndex(e => e.EventName == name) + "]");
                var entry = (Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist.VetlistAddEventViewModel)await _app.Screen("VetlistAddEventViewModel");
                await _app.Until(() => entry.Events.Count, n => n == 1);
                await host.Tap("SaveCommand");
                await _app.Screen("WorklistAnimalsViewModel");
            }
            // Online, an event added before she is done goes with her done change.
            await Read(animals, "840003002", 102);
            await AddEvent("HEAT");
            animals = await MarkedAndOpenedAgain(animals, "840003002", 102, 2);
            // ChangeData is lowercased so the key is found in any casing. The wait sees an empty
            // string until her undeleted change exists.
            Assert.Contains("eventcode", await _app.Until(() => List(603).Changes.FirstOrDefault(c => c.DairyCowId == 9002 && !c.IsDeleted)?.ChangeData?.ToLowerInvariant() ?? "", d => d.Contains("eventcode")));
            // Saved offline, the event waits on her change, which processing the list sends with it.
            host.Online(false);
            // A tag read selects the animal as a vet list animal, with the dairy's events as options.
            await Read(animals, "840003002", 102);
            await _app.Until(() => animals.EventsOptions.Count, n => n > 0);
            await AddEvent("VACC");
            // Waits for exactly one added event with code 21, one of the two codes later required
            // on the backend.
            await _app.Until(() => animals.AddedEvents.Count(e => e.EventCode == 21), n => n == 1);
            host.Online(true);
            await host.Back();
            await _app.Screen("WorklistLandingViewModel");
            // Processing asks through a dialog. The tap stays pending until the secondary action
            // is tapped, then the processing is awaited.
            var process = host.Tap("ProcessChangesCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await host.Tap("SecondaryActionCommand");
            await process;
            // Both event codes must appear on cow 9002's backend record with today's date.
            foreach (var code in new[] { 4, 21 })
                Assert.Contains(_app.Store.Herds[101].Cows.First(c => c.Cow.Id == 9002).Events, e => e.EventCode == code && e.EventDate.Date == DateTime.Today);
        });

        // Restores a list's backend state and the herd's cows after a test that changes them, so the
        // other tests find them as seeded.
        private async Task Keeping(ulong id, Func<Task> work)
        {
            var herd = _app.Store.Herds[101];
            // The list's record and each cow record are taken through Store.As before the work
            // runs and are put back afterwards.
            var saved = DranovexApi.Store.As<DranovexApi.WorklistRec>(List(id));
            var cows = herd.Cows.Select(DranovexApi.Store.As<DranovexApi.CowRec>).ToList();
            try { await work(); }
            finally { herd.Worklists[herd.Worklists.FindIndex(w => w.Id == id)] = saved; herd.Cows = cows; Android.Net.ConnectivityManager.SetOnline(true); }
        }

        [Fact]
        public async Task Overview_RowCountFollowsTheMarkedAnimals() => await Keeping(601, async () =>
        {
            var animals = await OpenPen("PREG CHECK", 1);
            await Read(animals, "840003001", 101);
            await _app.Host.Tap("MarkAnimalDoneCommand");
            await _app.Screen("WorklistLandingViewModel");
            await _app.Host.Back();
            var lists = (WorklistsViewModel)await _app.Page("WorklistsViewModel");
            // The refresh makes the overview reload the counts after the marking.
            await _app.Host.Tap("RefreshWorklistCommand");
            // The animals marked (101, and those earlier tests left marked) of the list's three.
            var label = $"{List(601).Changes.Where(c => !c.IsDeleted).Select(c => c.DairyCowId).Distinct().Count()}/3 {LocalizedResources.Worklists_Animals}";
            Assert.Equal(label, await _app.Until(() => lists.Lists.FirstOrDefault(l => l.Title == "PREG CHECK")?.ProgressLabel, p => p == label));
        });

        [Fact]
        public async Task ProcessTheList_SendsTheChangesAndClosesItOnTheBackend() => await Keeping(605, async () =>
        {
            var animals = await OpenPen("FRESH CHECKS", 2);
            await Read(animals, "840003002", 102);
            await _app.Host.Tap("MarkAnimalDoneCommand");
            var landing = (WorklistLandingViewModel)await _app.Screen("WorklistLandingViewModel");
            // After a done mark, the landing reports changes waiting to be processed.
            Assert.True(landing.HasChangesToBeProcessed);
            var process = _app.Host.Tap("ProcessChangesCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await _app.Host.Tap("SecondaryActionCommand");
            await process;
            // Processing must close the list on the backend and leave cow 9002's change as
            // Processed.
            Assert.True(List(605).Closed);
            Assert.Contains(List(605).Changes, c => c.DairyCowId == 9002 && c.ChangeStatus == Dranovex.Models.Herd.ChangeStatus.Processed);
        });
    }
}
