/*
 * Drives the app through the shared AppFixture to make a change while connectivity is off. Each
 * test then checks that the change waits in a LiteDB queue of LocalDbContext and has not reached
 * the fixture's backend store. Back online, the header's sync must deliver it, and the test waits
 * for the store to show it and for the queue to drain. Every test follows the same order: navigate
 * while online, go offline just before the change, act, assert the queue, go online, then wait.
 * The tests share the fixture through the "app" collection. So before acting they keep the backend
 * records they will touch, as returned by Store.As, and put them back in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;
using Dranovex.Mobile.Application.ViewModels.Cohs.EditCowItem;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Data.Context;
using Dranovex.Mobile.Data.Entities;
using ActionStatus = Dranovex.Models.Herd.ActionStatus;
using MvvmCross;
using Xunit;

namespace Dranovex.Tests
{
    // Work done with the device offline stays in the app's queues; back online, the header's sync sends each queue.
    [Collection("app")]
    public class OfflineTests : IDisposable
    {
        private readonly AppFixture _app;
        /// <summary>
        /// xUnit builds one instance per test and injects the collection's shared fixture.
        /// </summary>
        public OfflineTests(AppFixture app) => _app = app;

        /// <summary>
        /// xUnit calls Dispose after each test, so a test that fails while offline does not leave
        /// the next one without a network.
        /// </summary>
        public void Dispose() => Android.Net.ConnectivityManager.SetOnline(true);

        /// <summary>
        /// Resolved from the MvvmCross container on each access, so the tests read the same
        /// database and header instances the app uses.
        /// </summary>
        private static LocalDbContext Db => Mvx.IoCProvider.Resolve<LocalDbContext>();
        private static MorpheusHeaderViewModel Header => Mvx.IoCProvider.Resolve<MorpheusHeaderViewModel>();

        /// <summary>
        /// Switches the host's network off, then waits for the header to notice; asserting the
        /// returned flag makes sure every later action really happens offline.
        /// </summary>
        private async Task Offline()
        {
            _app.Host.Online(false);
            Assert.False(await _app.Until(() => Header.IsConnected, c => !c));
        }

        /// <summary>
        /// The header must report connected as soon as the network is back, and the given backend
        /// check must then turn true, which shows the queued change was sent.
        /// </summary>
        private async Task Online(Func<bool> sent)
        {
            _app.Host.Online(true);
            Assert.True(Header.IsConnected);
            Assert.True(await _app.Until(sent, s => s));
        }

        /// <summary>
        /// The app writes this message to the fixture's log when it tries to send while offline.
        /// </summary>
        private bool SaysOffline() => _app.Logged.Any(l => l.Contains("Network status is offline"));

        [Fact]
        public async Task EnteredEvent_IsKeptOfflineAndSentBackOnline()
        {
            await _app.OpenDairy101();
            _app.Host.Tab(3);
            var batch = (BatchEntryViewModel)await _app.Page("BatchEntryViewModel");
            await _app.Until(() => batch.List.Count, n => n > 0);
            // The "@List[i]" argument names the row the command is tapped with; the index is
            // looked up by event name, so row order does not matter.
            await _app.Host.Tap("SelectEventCommand", "@List[" + batch.List.ToList().FindIndex(e => e.EventName == "VACC") + "]");
            var entry = (EventEntryViewModel)await _app.Screen("EventEntryViewModel");
            // The entry screen is opened online, so only adding the animal and processing happen
            // offline.
            await Offline();
            await _app.Host.Tap("AddFemaleCommand");
            var search = (CowSearchViewModel)await _app.Screen("CowSearchViewModel");
            _app.Host.Set("SearchBy", "105");
            // Waits for the search to list cow 105 and takes her row index for the select tap.
            var row = await _app.Until(() => search.SearchResults.ToList().FindIndex(c => c.CowNumber == 105), i => i >= 0);
            await _app.Host.Tap("SelectCowCommand", $"@SearchResults[{row}]");
            await _app.Screen("EventEntryViewModel");
            Assert.True(await _app.Until(() => entry.HasChangesToBeProcessed, r => r));
            // The entry is sent once its required items are filled in.
            Assert.True(await _app.Until(() => Db.EventChangeQueue.FindAll().Any(c => c.DairyCowId == 9005 && c.ReadyToProcess), r => r));
            // Processing offline must log the offline message and leave exactly one queued entry
            // for dairy cow id 9005, the id the queue uses for cow 105.
            await _app.Host.Tap("ProcessChangesCommand");
            Assert.True(SaysOffline());
            Assert.Single(Db.EventChangeQueue.FindAll(), c => c.DairyCowId == 9005);

            // The cow's event list is taken before going online; the check locks the store because
            // the backend side may write to it while the test reads.
            var events = _app.Store.Herds[101].Cows.First(c => c.Cow.CowNumber == 105).Events;
            await Online(() => { lock (_app.Store) return events.Any(e => e.EventName == "VACC"); });
            // Until yields the queue contents, which must be empty once the sync has sent the
            // entry.
            Assert.Empty(await _app.Until(() => Db.EventChangeQueue.FindAll().ToList(), q => q.Count == 0));
        }

        private async Task<WorklistsViewModel> OpenLists(Func<WorklistsViewModel, bool> loaded, bool reader = false)
        {
            // The reader is connected before the lists tab opens, for tests that select animals by
            // tag reads.
            await _app.OpenDairy101();
            if (reader)
                await _app.ConnectReader();
            _app.Host.Tab(2);
            var lists = (WorklistsViewModel)await _app.Page("WorklistsViewModel");
            // The result of the wait is not checked; callers go on to act on the lists it returns.
            await _app.Until(() => lists, loaded);
            return lists;
        }

        // Shows the pen's animals by their EID, the identifier a tag read is matched with, by
        // choosing it and opening the pen again.
        private async Task<WorklistAnimalsViewModel> ShownByEid(WorklistAnimalsViewModel animals, int pen)
        {
            // Finds the EID option among the identity filters by its standard item number rather
            // than by position.
            await _app.Host.Tap("SelectAnimalFilterCommand", "@IdentityFilters[" + animals.IdentityFilters.ToList().FindIndex(f => f.ItemDefinition.StandardItemNumber == (int)Dranovex.Models.Herd.StandardItemNumber.EID) + "]");
            await _app.Host.Back();
            var landing = (WorklistLandingViewModel)await _app.Screen("WorklistLandingViewModel");
            // Reopens the same pen from the landing screen so the animals list is built again with
            // the EID shown.
            await _app.Host.Tap("SelectPenCommand", "@Pens[" + landing.Pens.ToList().FindIndex(p => p.PenNumber == pen) + "]");
            return (WorklistAnimalsViewModel)await _app.Screen("WorklistAnimalsViewModel");
        }

        // Marks cow 102 of the FRESH CHECKS list done by a tag read while offline.
        private async Task MarkCow102DoneOffline()
        {
            // Waits until at least five lists have loaded in full, and then for FRESH CHECKS in
            // particular, before tapping its row.
            var lists = await OpenLists(l => l.Lists.Count(w => w.DetailStatus == DetailStatus.Complete) >= 5, true);
            await _app.Until(() => lists.Lists.Any(l => l.Title == "FRESH CHECKS" && l.DetailStatus == DetailStatus.Complete), r => r);
            await _app.Host.Tap("SelectListCommand", "@Lists[" + lists.Lists.ToList().FindIndex(l => l.Title == "FRESH CHECKS") + "]");
            var landing = (WorklistLandingViewModel)await _app.Screen("WorklistLandingViewModel");
            await _app.Host.Tap("SelectPenCommand", "@Pens[" + landing.Pens.ToList().FindIndex(p => p.PenNumber == 2) + "]");
            var animals = await ShownByEid((WorklistAnimalsViewModel)await _app.Screen("WorklistAnimalsViewModel"), 2);
            // The list and pen are loaded online; only the tag read and the done mark happen
            // offline.
            await Offline();
            // A simulated tag read; the wait shows the read selected cow 102 before she is marked
            // done.
            _app.Host.Scan("840003002");
            await _app.Until(() => animals.SelectedAnimal?.CowNumber, n => n == 102);
            await _app.Host.Tap("MarkAnimalDoneCommand");
            await _app.Screen("WorklistLandingViewModel");
        }

        [Fact]
        public async Task WorklistAnimalMarkedDone_IsKeptOfflineAndSentBackOnline()
        {
            var herd = _app.Store.Herds[101];
            // Keeps worklist 605 as returned by Store.As so that finally can put it back in the
            // shared store.
            var saved = DranovexApi.Store.As<DranovexApi.WorklistRec>(herd.Worklists.First(w => w.Id == 605));
            try
            {
                await MarkCow102DoneOffline();
                // Exactly one Queued change must exist for dairy cow id 9002, the id the queue
                // uses for cow 102.
                Assert.Single(Db.WorklistChangeQueue.FindAll(), c => c.DairyCowId == 9002 && c.ChangeStatus == ChangeStatus.Queued);

                // The header skips the worklist queue while a worklist page is open.
                await _app.Host.Back();
                await _app.Screen("HomeTabViewModel");
                // Tab 0 of the home screen has no worklist page open, so the header's sync will
                // also send the worklist queue.
                _app.Host.Tab(0);
                var list = herd.Worklists.First(w => w.Id == 605);
                // The backend list must gain a change for 9002 that is not deleted.
                await Online(() => { lock (_app.Store) return list.Changes.Any(c => c.DairyCowId == 9002 && !c.IsDeleted); });
                // Only Queued entries are counted; entries that have moved to another status may
                // stay in the queue.
                Assert.Empty(await _app.Until(() => Db.WorklistChangeQueue.Find(c => c.ChangeStatus == ChangeStatus.Queued).ToList(), q => q.Count == 0));
            }
            finally
            {
                // Swaps the kept record back in at the same index, undoing the backend change for
                // later tests.
                herd.Worklists[herd.Worklists.FindIndex(w => w.Id == 605)] = saved;
            }
        }

        [Fact]
        public async Task WorklistAnimalMarkedDone_RefusedBackOnline_StaysInTheQueue()
        {
            var herd = _app.Store.Herds[101];
            var saved = DranovexApi.Store.As<DranovexApi.WorklistRec>(herd.Worklists.First(w => w.Id == 605));
            try
            {
                await MarkCow102DoneOffline();
                await _app.Host.Back();
                await _app.Screen("HomeTabViewModel");
                _app.Host.Tab(0);
                // The backend refuses her change, as she has left the list meanwhile.
                lock (_app.Store) herd.Worklists.First(w => w.Id == 605).CowIds.Remove(9002);
                // A refused change is kept and marked Rejected rather than deleted, and the test
                // waits for that status.
                await Online(() => Db.WorklistChangeQueue.Exists(c => c.DairyCowId == 9002 && c.ChangeStatus == ChangeStatus.Rejected));
            }
            finally
            {
                herd.Worklists[herd.Worklists.FindIndex(w => w.Id == 605)] = saved;
                // Also deletes the rejected entry, so the local queue is left as it was before the
                // test.
                Db.WorklistChangeQueue.DeleteMany(c => c.DairyCowId == 9002 && c.ChangeStatus == ChangeStatus.Rejected);
            }
        }

        [Fact]
        public async Task TaskMarkedDone_IsKeptOfflineAndSentBackOnline()
        {
            var herd = _app.Store.Herds[101];
            var saved = DranovexApi.Store.As<DranovexApi.TaskRec>(herd.Tasks.First(t => t.Id == 706));
            try
            {
                // No reader here; waits for exactly one task list to load in full.
                var lists = await OpenLists(l => l.Lists.Count(w => w is TaskViewModel && w.DetailStatus == DetailStatus.Complete) == 1);
                await _app.Host.Tap("SelectListCommand", $"@Lists[{lists.Lists.ToList().FindIndex(l => l is TaskViewModel)}]");
                var landing = (TaskLandingViewModel)await _app.Screen("TaskLandingViewModel");
                await _app.Until(() => landing.Pens.Count, n => n > 0);
                // Pens[0] is the entry for all pens, which comes before the numbered pens.
                await _app.Host.Tap("SelectPenCommand", "@Pens[0]");
                var tasks = (TasksViewModel)await _app.Screen("TasksViewModel");
                // The row for task 706 is found while still online.
                var row = await _app.Until(() => tasks.ToDoTasks.ToList().FindIndex(t => t.ProtocolAction.TaskId == 706), i => i >= 0);
                await Offline();
                await _app.Host.Tap("SelectTaskCommand", $"@ToDoTasks[{row}]");
                await _app.Host.Tap("MarkTaskAsCompletedCommand");
                Assert.Single(Db.TodayTasks(101).FindAll(), t => t.TaskId == 706 && !t.Synchronized && t.ActionStatus == ActionStatus.Completed);
                Assert.Equal(ActionStatus.ToDo, herd.Tasks.First(t => t.Id == 706).ActionStatus);

                // Back online, the backend status must become Completed, and no unsynchronized
                // local task may remain.
                await Online(() => { lock (_app.Store) return herd.Tasks.First(t => t.Id == 706).ActionStatus == ActionStatus.Completed; });
                Assert.Empty(await _app.Until(() => Db.TodayTasks(101).Find(t => !t.Synchronized).ToList(), q => q.Count == 0));
            }
            finally
            {
                herd.Tasks[herd.Tasks.FindIndex(t => t.Id == 706)] = saved;
            }
        }

        [Fact]
        public async Task EditedCowItem_IsKeptOfflineAndSentBackOnline()
        {
            var herd = _app.Store.Herds[101];
            var saved = DranovexApi.Store.As<DranovexApi.CowRec>(herd.Cows.First(c => c.Cow.CowNumber == 106));
            try
            {
                await _app.OpenDairy101();
                _app.Host.Tab(1);
                var list = (HerdViewModel)await _app.Page("HerdViewModel");
                // Waits until at least six cows are listed, so that cow 106 has a row to tap.
                await _app.Until(() => list.Cows.Count, n => n >= 6);
                await _app.Host.Tap("SelectCowCommand", "@Cows[" + list.Cows.ToList().FindIndex(c => c.CowNumber == 106) + "]");
                await _app.Screen("CowCardViewModel");
                await _app.Host.Tap("GoToCowItemEditorCommand");
                var editor = (CowItemEditorViewModel)await _app.Screen("CowItemEditorViewModel");
                await _app.Until(() => editor.ItemDefinitions.Count, n => n > 0);
                await Offline();
                // The item row is found by its name, REM, after going offline.
                await _app.Host.Tap("SelectItemCommand", "@ItemDefinitions[" + editor.ItemDefinitions.ToList().FindIndex(i => i.ItemDefinition.ItemName == "REM") + "]");
                var dialog = (EditEntryDialogViewModel)await _app.Screen("EditEntryDialogViewModel");
                // The description is set on the dialog's configuration directly, and the secondary
                // action then saves it.
                dialog.Configuration.Description = "LAME LEFT";
                await _app.Host.Tap("SecondaryActionCommand");
                await _app.Screen("CowItemEditorViewModel");
                await _app.Host.Tap("DoneCommand");
                await _app.Screen("CowCardViewModel");
                // The edit must be queued for the cow's id with item number 21, marked as an
                // edition, and not yet sent.
                Assert.Single(Db.ItemChangeDataQueue.FindAll(), i => i.CowId == saved.Cow.Id && i.ItemNumber == 21 && i.IsEdition && !i.AlreadySent);
                var cow = herd.Cows.First(c => c.Cow.Id == saved.Cow.Id);
                // The backend item must not show the new value until the queue is sent.
                Assert.NotEqual("LAME LEFT", cow.Items.FirstOrDefault(i => i.ItemNumber == 21)?.DisplayValue);

                await Online(() => { lock (_app.Store) return cow.Items.FirstOrDefault(i => i.ItemNumber == 21)?.DisplayValue == "LAME LEFT"; });
                Assert.Empty(await _app.Until(() => Db.ItemChangeDataQueue.Find(i => !i.AlreadySent).ToList(), q => q.Count == 0));
            }
            finally
            {
                // Puts the kept cow record back at her index.
                herd.Cows[herd.Cows.FindIndex(c => c.Cow.Id == saved.Cow.Id)] = saved;
            }
        }

        [Fact]
        public async Task AddedAnimal_IsKeptOfflineAndSentBackOnline()
        {
            var herd = _app.Store.Herds[101];
            // The backend cow count before the test, used both to find appended cows and to remove
            // them afterwards.
            var before = herd.Cows.Count;
            try
            {
                await _app.OpenDairy101();
                // The form is filled while online; only the add tap happens offline.
                await _app.FillAddAnimal(await _app.OpenAddAnimal());
                await Offline();
                await _app.Host.Tap("AddAnimalCommand");
                await _app.Screen("HomeTabViewModel");
                // The new cow 107 must be queued unsent, and the backend cow list must not have
                // grown yet.
                Assert.Single(Db.DairyCowsCreatedQueue.FindAll(), c => c.CowNumber == 107 && !c.AlreadySent);
                Assert.Equal(before, herd.Cows.Count);

                // Skip(before) looks only at cows appended during this test.
                await Online(() => { lock (_app.Store) return herd.Cows.Skip(before).Any(c => c.Cow.CowNumber == 107); });
                Assert.Empty(await _app.Until(() => Db.DairyCowsCreatedQueue.Find(c => !c.AlreadySent).ToList(), q => q.Count == 0));
            }
            finally
            {
                // Removes every cow appended after the starting count.
                herd.Cows.RemoveRange(before, herd.Cows.Count - before);
            }
        }

        [Fact]
        public async Task PenCorrection_IsKeptOfflineAndSentBackOnline()
        {
            var herd = _app.Store.Herds[101];
            // Both the hospital list 604 and cow 9004 are kept, because the scenario changes both
            // on the backend.
            var list = DranovexApi.Store.As<DranovexApi.WorklistRec>(herd.Worklists.First(w => w.Id == 604));
            var cow = DranovexApi.Store.As<DranovexApi.CowRec>(herd.Cow(9004));
            try
            {
                // Waits for HOSPITAL to load in full, with the reader connected for tag reads.
                var lists = await OpenLists(l => l.Lists.Any(w => w.Title == "HOSPITAL" && w.DetailStatus == DetailStatus.Complete), true);
                await _app.Host.Tap("SelectListCommand", "@Lists[" + lists.Lists.ToList().FindIndex(l => l.Title == "HOSPITAL") + "]");
                var landing = (WorklistLandingViewModel)await _app.Screen("WorklistLandingViewModel");
                await _app.Host.Tap("SelectPenCommand", "@Pens[" + landing.Pens.ToList().FindIndex(p => p.PenNumber == 9) + "]");
                var animals = await ShownByEid((WorklistAnimalsViewModel)await _app.Screen("WorklistAnimalsViewModel"), 9);
                // A hospital animal with a change opens its details, where a tag read from another
                // pen asks for pen correction.
                _app.Host.Scan("840003005");
                // The first read must select cow 105; marking her done gives her the change that
                // later opens her details.
                await _app.Until(() => animals.SelectedAnimal?.CowNumber, n => n == 105);
                await _app.Host.Tap("MarkAnimalDoneCommand");
                await _app.Screen("WorklistLandingViewModel");
                // Reuses the landing instance from before to reopen pen 9.
                await _app.Host.Tap("SelectPenCommand", "@Pens[" + landing.Pens.ToList().FindIndex(p => p.PenNumber == 9) + "]");
                await _app.Screen("WorklistAnimalsViewModel");
                // Reading the same tag again now opens the hospital animal's details rather than
                // marking her.
                _app.Host.Scan("840003005");
                await _app.Screen("HospitalAnimalDetailsViewModel");
                // A read of a tag from another pen then leads to the pen correction screen.
                _app.Host.Scan("840003004");
                var pen = (PenCorrectionViewModel)await _app.Screen("PenCorrectionViewModel");
                // Only the choice of correction is made offline.
                await Offline();
                await _app.Host.Tap("SelectItemCommand", "@Items[" + pen.Items.ToList().FindIndex(i => i.Option == PenCorrectionOption.Move) + "]");
                await _app.Screen("HospitalAnimalDetailsViewModel");
                // Exactly one unprocessed correction must appear for cow 9004, and the backend
                // must not have her in pen 9 yet.
                Assert.Single(await _app.Until(() => Db.PenCorrectionQueue.Find(c => c.Cow.Id == 9004 && !c.IsProcessed).ToList(), q => q.Count > 0));
                Assert.NotEqual(9, (int)herd.Cow(9004).Cow.PenNumber);

                // After the sync her backend pen number must become 9, and no unprocessed
                // correction may remain.
                await Online(() => { lock (_app.Store) return herd.Cow(9004).Cow.PenNumber == 9; });
                Assert.Empty(await _app.Until(() => Db.PenCorrectionQueue.Find(c => !c.IsProcessed).ToList(), q => q.Count == 0));
            }
            finally
            {
                // Puts back both the cow and the worklist that were kept before the test.
                herd.Cows[herd.Cows.FindIndex(c => c.Cow.Id == 9004)] = cow;
                herd.Worklists[herd.Worklists.FindIndex(w => w.Id == 604)] = list;
            }
        }
    }
}
