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
    [Collection("app")]
    public class WorklistTests
    {
        private readonly AppFixture _app;

        public WorklistTests(AppFixture app) => _app = app;


        private async Task<WorklistsViewModel> OpenLists()
        {
            await _app.OpenDairy101();
            await _app.ConnectReader();
            _app.Host.Tab(2);
            var lists = (WorklistsViewModel)await _app.Page("WorklistsViewModel");
            await _app.Until(() => lists.Lists.Count(l => l.DetailStatus == DetailStatus.Complete), n => n >= 5);
            return lists;
        }

        private async Task<WorklistAnimalsViewModel> OpenPen(string list, int pen)
        {
            var lists = await OpenLists();
            // A list opens once its details are downloaded.
            var row = await _app.Until(() => lists.Lists.ToList().FindIndex(l => l.Title == list && l.DetailStatus == DetailStatus.Complete), i => i >= 0);
            await _app.Host.Tap("SelectListCommand", $"@Lists[{row}]");
            var landing = (WorklistLandingViewModel)await _app.Screen("WorklistLandingViewModel");
            await _app.Host.Tap("SelectPenCommand", "@Pens[" + landing.Pens.ToList().FindIndex(p => p.PenNumber == pen) + "]");
            return (WorklistAnimalsViewModel)await _app.Screen("WorklistAnimalsViewModel");
        }

        private DranovexApi.WorklistRec List(ulong id) => _app.Store.Herds[101].Worklists.First(w => w.Id == id);

        [Fact]
        public async Task Overview_ShowsTheOpenListsWithTheirCounts()
        {
            var lists = await OpenLists();
            var shown = lists.Lists.Where(l => l.OpenWorklist.Id > 600).ToList();
            var open = _app.Store.Herds[101].Worklists.Where(w => !w.Closed).ToList();
            Assert.Equal(open.Select(w => w.ListName).OrderBy(n => n), shown.Select(l => l.Title).OrderBy(n => n));
            Assert.Contains(shown, l => l.ListType == WorklistType.Veterinary);
            Assert.Contains(shown, l => l.ListType == WorklistType.Hospital);
            foreach (var l in shown)
                Assert.Equal(_app.Store.Herds[101].Status(List(l.OpenWorklist.Id)).TodoCount, l.OpenWorklist.TodoCount);
        }

        [Fact]
        public async Task WorkAList_MarksDoneUndoesAndScans()
        {
            var animals = await OpenPen("PREG CHECK", 1);
            var host = _app.Host;
            await host.Tap("SelectAnimalCommand", "@ToDoAnimals[" + animals.ToDoAnimals.ToList().FindIndex(a => a.CowNumber == 101) + "]");
            await host.Tap("MarkAnimalDoneCommand");
            Assert.Equal(new[] { 101 }, animals.DoneAnimals.Select(a => a.CowNumber));
            Assert.Contains(List(601).Changes, c => c.DairyCowId == 9001 && !c.IsDeleted);

            // Undo, once confirmed, takes the animal back to the to-do list.
            var undo = host.Tap("UndoCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await host.Tap("SecondaryActionCommand");
            await undo;
            Assert.Empty(animals.DoneAnimals);
            Assert.Contains(101, animals.ToDoAnimals.Select(a => a.CowNumber));

            // A tag read on the list's pen finds its animal.
            host.Scan("840003003");
            await _app.Until(() => animals.DoneAnimals.Count, n => n == 1);
            Assert.Equal(103, animals.DoneAnimals[0].CowNumber);
        }

        [Fact]
        public async Task ScannedAnimal_NotOnTheList_SaysSo()
        {
            var animals = await OpenPen("FRESH CHECKS", 2);
            _app.Host.Scan("840003006");
            Assert.Equal("106", await _app.Until(() => animals.CowNumberNotFound, n => n == "106"));
            Assert.Null(animals.SelectedAnimal);
            Assert.Contains("[sound] buzz", _app.Log);
        }

        [Fact]
        public async Task ScannedAnimal_FromAnotherPen_AsksForPenCorrection()
        {
            await OpenPen("DRY OFF", 1);
            _app.Host.Scan("840003004");
            var pen = (PenCorrectionViewModel)await _app.Screen("PenCorrectionViewModel");
            Assert.Equal(104, pen.Cow.CowNumber);
        }
            // Restores a list's backend state after a test that changes it, so the other tests find it as seeded.
        private async Task Keeping(ulong id, Func<Task> work)
        {
            var herd = _app.Store.Herds[101];
            var saved = DranovexApi.Store.As<DranovexApi.WorklistRec>(List(id));
            try { await work(); }
            finally { herd.Worklists[herd.Worklists.FindIndex(w => w.Id == id)] = saved; }
        }

        [Fact]
        public async Task Overview_RowCountFollowsTheMarkedAnimals() => await Keeping(601, async () =>
        {
            var animals = await OpenPen("PREG CHECK", 1);
            await _app.Host.Tap("SelectAnimalCommand", "@ToDoAnimals[" + animals.ToDoAnimals.ToList().FindIndex(a => a.CowNumber == 101) + "]");
            await _app.Host.Tap("MarkAnimalDoneCommand");
            await _app.Host.Back();
            await _app.Screen("WorklistLandingViewModel");
            await _app.Host.Back();
            var lists = (WorklistsViewModel)await _app.Page("WorklistsViewModel");
            await _app.Host.Tap("RefreshWorklistCommand");
            // The animals marked (101, and those earlier tests left marked) of the list's three.
            var label = $"{List(601).Changes.Where(c => !c.IsDeleted).Select(c => c.DairyCowId).Distinct().Count()}/3 {LocalizedResources.Worklists_Animals}";
            Assert.Equal(label, await _app.Until(() => lists.Lists.FirstOrDefault(l => l.Title == "PREG CHECK")?.ProgressLabel, p => p == label));
        });

        [Fact]
        public async Task ProcessTheList_SendsTheChangesAndClosesItOnTheBackend() => await Keeping(605, async () =>
        {
            var animals = await OpenPen("FRESH CHECKS", 2);
            var host = _app.Host;
            await host.Tap("SelectAnimalCommand", "@ToDoAnimals[" + animals.ToDoAnimals.ToList().FindIndex(a => a.CowNumber == 102) + "]");
            await host.Tap("MarkAnimalDoneCommand");
            await host.Back();
            var landing = (WorklistLandingViewModel)await _app.Screen("WorklistLandingViewModel");
            Assert.True(landing.HasChangesToBeProcessed);
            var process = host.Tap("ProcessChangesCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await host.Tap("SecondaryActionCommand");
            await process;
            Assert.True(List(605).Closed);
            Assert.Contains(List(605).Changes, c => c.DairyCowId == 9002 && c.ChangeStatus == Dranovex.Models.Herd.ChangeStatus.Processed);
        });
            [Fact]
        public async Task UndoOfADeliveredAnimal_DeletesItsChangeOnTheBackend() => await Keeping(605, async () =>
        {
            var animals = await OpenPen("FRESH CHECKS", 2);
            var host = _app.Host;
            await host.Tap("SelectAnimalCommand", "@ToDoAnimals[" + animals.ToDoAnimals.ToList().FindIndex(a => a.CowNumber == 102) + "]");
            await host.Tap("MarkAnimalDoneCommand");
            Assert.Contains(List(605).Changes, c => c.DairyCowId == 9002 && !c.IsDeleted);
            var undo = host.Tap("UndoCommand");
            await _app.Screen("MorpheusDialogViewModel");
            await host.Tap("SecondaryActionCommand");
            await undo;
            Assert.DoesNotContain(List(605).Changes, c => c.DairyCowId == 9002 && !c.IsDeleted);
        });
            [Fact]
        public async Task PenCorrection_MoveTakesTheCowToTheWorkedPenOnTheBackend() => await Keeping(602, async () =>
        {
            var herd = _app.Store.Herds[101];
            var cow = DranovexApi.Store.As<DranovexApi.CowRec>(herd.Cow(9004));
            try
            {
                var animals = await OpenPen("DRY OFF", 1);
                _app.Host.Scan("840003004");
                var pen = (PenCorrectionViewModel)await _app.Screen("PenCorrectionViewModel");
                await _app.Host.Tap("SelectItemCommand", "@Items[" + pen.Items.ToList().FindIndex(i => i.Option == PenCorrectionOption.Move) + "]");
                await _app.Screen("WorklistAnimalsViewModel");
                Assert.Equal(1, await _app.Until(() => (int)herd.Cow(9004).Cow.PenNumber, n => n == 1));
            }
            finally
            {
                herd.Cows[herd.Cows.FindIndex(c => c.Cow.Id == 9004)] = cow;
            }
        });
            [Fact]
        public async Task HospitalList_AScannedAnimalOpensItsDetails()
        {
            var animals = await OpenPen("HOSPITAL", 9);
            _app.Host.Scan("840003005");
            var details = (HospitalAnimalDetailsViewModel)await _app.Screen("HospitalAnimalDetailsViewModel");
            Assert.Equal(105, details.WorklistAnimalsViewModel.SelectedAnimal.CowNumber);
        }
    

        [Fact]
        public async Task HospitalDetails_ShowTheAnimalsActiveProtocol()
        {
            await OpenPen("HOSPITAL", 9);
            _app.Host.Scan("840003005");
            var details = (HospitalAnimalDetailsViewModel)await _app.Screen("HospitalAnimalDetailsViewModel");
            await _app.Until(() => details.Protocols.Count, n => n > 0);
            var protocol = Assert.Single(details.Protocols);
            Assert.Equal("Mastitis treatment", protocol.ProtocolName);
            Assert.Equal(105, details.Cow.Cow.CowNumber);
        }

        [Fact]
        public async Task VetList_AnEventPickedFromTheEventListReachesTheBackend() => await Keeping(603, async () =>
        {
            var animals = await OpenPen("VET CHECK", 2);
            var host = _app.Host;
            // A tag read selects the animal as a vet list animal, with its event options.
            host.Scan("840003002");
            await _app.Until(() => animals.EventsOptions.Count, n => n > 0);
            await host.Tap("AddEventCommand", "@EventsOptions[" + animals.EventsOptions.ToList().FindIndex(e => e.IsOther) + "]");
            var events = (Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist.VetlistEventListViewModel)await _app.Screen("VetlistEventListViewModel");
            await _app.Until(() => events.List.Count, n => n > 0);
            await host.Tap("SelectEventCommand", "@List[" + events.List.ToList().FindIndex(e => e.EventName == "VACC") + "]");
            var entry = (Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist.VetlistAddEventViewModel)await _app.Screen("VetlistAddEventViewModel");
            await _app.Until(() => entry.Events.Count, n => n == 1);
            await host.Tap("SaveCommand");
            await _app.Screen("WorklistAnimalsViewModel");
            host.Scan("840003002");
            await _app.Until(() => animals.SelectedAnimal?.CowNumber, n => n == 102);
            await host.Tap("MarkAnimalDoneCommand");
            var change = await _app.Until(() => List(603).Changes.FirstOrDefault(c => c.DairyCowId == 9002 && !c.IsDeleted), c => c != null);
            Assert.Contains("\"EventCode\":21", change.ChangeData);
        });

        [Fact]
        public async Task TappingTheSelectedAnimalAgain_OpensItsComments()
        {
            var animals = await OpenPen("PREG CHECK", 1);
            var row = "@ToDoAnimals[" + animals.ToDoAnimals.ToList().FindIndex(a => a.CowNumber == 101) + "]";
            await _app.Host.Tap("SelectAnimalCommand", row);
            await _app.Host.Tap("SelectAnimalCommand", row);
            var comments = (AnimalCommentsViewModel)await _app.Screen("AnimalCommentsViewModel");
            Assert.Equal(101, comments.Animal.CowNumber);
        }
    }
}
