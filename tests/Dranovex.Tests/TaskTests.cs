/*
 * Tests today's task list of dairy 101 through the app host, plus unit tests of the task filters.
 * TaskTests runs one long scenario in which each step relies on the state the previous one left:
 * counts per pen, the protocol filter, done, undo, done from the cow card, and the responsible
 * filter. SkippedTaskTests skip task 708 and reset its status and completion time in finally,
 * because the backend store is shared through the "app" collection. TaskFilterTests build
 * TaskItemViewModel objects directly and need no fixture.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Tasks.Filters;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Models.Herd;
using Xunit;

namespace Dranovex.Tests
{
    [Collection("app")]
    public class TaskTests
    {
        private readonly AppFixture _app;

        public TaskTests(AppFixture app) => _app = app;

        /// <summary>
        /// Reads a task's backend status under the store lock; First throws if the id is not in
        /// herd 101.
        /// </summary>
        private ActionStatus Stored(ulong id) { lock (_app.Store) return _app.Store.Herds[101].Tasks.First(t => t.Id == id).ActionStatus; }

        private static string Row(System.Collections.Generic.IEnumerable<TaskItemViewModel> list, string name, ulong id) =>
            $"@{name}[{list.ToList().FindIndex(t => t.ProtocolAction.TaskId == id)}]";

        [Fact]
        public async Task TodayTasks_FilterMarkDoneUndoAndTheCowCardShowsTheSameState()
        {
            await _app.OpenDairy101();
            _app.Host.Tab(2);
            var lists = (WorklistsViewModel)await _app.Page("WorklistsViewModel");
            // Waits until exactly one task list has loaded in full before opening it.
            await _app.Until(() => lists.Lists.Count(l => l is TaskViewModel && l.DetailStatus == DetailStatus.Complete), n => n == 1);
            await _app.Host.Tap("SelectListCommand", $"@Lists[{lists.Lists.ToList().FindIndex(l => l is TaskViewModel)}]");
            var landing = (TaskLandingViewModel)await _app.Screen("TaskLandingViewModel");
            // Due today or overdue and still open, or done today: 9 of the 10 seeded tasks, in pens 1, 2, 5 and 9 after the all-pens entry.
            Assert.Equal(9, await _app.Until(() => landing.TotalTasks, n => n == 9));
            // Five entries: 0 for all pens, then the four pens that hold tasks.
            Assert.Equal(new[] { 0, 1, 2, 5, 9 }, await _app.Until(() => landing.Pens.Select(p => p.PenNumber).ToArray(), p => p.Length == 5));
            // Each row of a pen counts its own animal's tasks: in pen 1, cow 101 has one done and cow 103 two open.
            Assert.Equal(new[] { (0, 1), (2, 0), (2, 0) }, ((TaskPenViewModel)landing.Pens.First(p => p.PenNumber == 1)).Tasks.OrderBy(t => t.CowNumber).Select(t => (t.TotalTodoByAnimal, t.TotalDoneByAnimal)));
            // The all-pens entry shows every task, so the counts that follow cover the whole herd.
            await _app.Host.Tap("SelectPenCommand", "@Pens[0]");
            var tasks = (TasksViewModel)await _app.Screen("TasksViewModel");
            // Seven open plus two done give the nine counted on the landing screen.
            Assert.Equal((7, 2), await _app.Until(() => (tasks.ToDoTasks.Count, tasks.DoneTasks.Count), c => c == (7, 2)));

            // The protocol filter narrows the open tasks to Ovsynch 56: cow 103's PGF today and its overdue GnRH.
            await _app.Host.Tap("FilterCommand");
            await _app.Screen("TaskFilterViewModel");
            await _app.Host.Tap("SelectProtocolPlanFilterCommand");
            var protocols = (ProtocolFilterViewModel)await _app.Screen("ProtocolFilterViewModel");
            // Four protocol plans must be offered before Ovsynch 56 is picked by name.
            await _app.Until(() => protocols.ProtocolPlans.Count, n => n == 4);
            await _app.Host.Tap("SelectProtocolPlanCommand", $"@ProtocolPlans[{protocols.ProtocolPlans.ToList().FindIndex(p => p.ProtocolName == "Ovsynch 56")}]");
            await _app.Screen("TaskFilterViewModel");
            await _app.Host.Tap("ApplyFiltersCommand");
            await _app.Screen("TasksViewModel");
            // Ids are sorted, so the order of the rows does not matter.
            Assert.Equal(new ulong[] { 706, 707 }, await _app.Until(() => tasks.ToDoTasks.Select(t => t.ProtocolAction.TaskId).OrderBy(id => id).ToArray(), ids => ids.Length == 2));

            // Done: sent to the backend and moved to the done list.
            await _app.Host.Tap("SelectTaskCommand", Row(tasks.ToDoTasks, "ToDoTasks", 706));
            await _app.Host.Tap("MarkTaskAsCompletedCommand");
            // Checked without waiting, so the backend must hold Completed by the time the tap has
            // finished.
            Assert.Equal(ActionStatus.Completed, Stored(706));
            Assert.Contains(tasks.DoneTasks, t => t.ProtocolAction.TaskId == 706);
            Assert.DoesNotContain(tasks.ToDoTasks, t => t.ProtocolAction.TaskId == 706);

            // Undo, once confirmed, reopens it on the backend and in the open list.
            _app.Host.Set("CurrentTaskTab", "Done");
            await _app.Host.Tap("SelectTaskCommand", Row(tasks.DoneTasks, "DoneTasks", 706));
            // The tap is not awaited: the command's task is discarded while the confirmation
            // dialog it opens is checked and answered.
            _ = _app.Host.Tap("UndoCommand");
            Assert.Equal(LocalizedResources.Worklist_Undo, ((MorpheusDialogViewModel)await _app.Screen("MorpheusDialogViewModel")).Configuration.Title);
            // The secondary action confirms the undo.
            await _app.Host.Tap("SecondaryActionCommand");
            await _app.Screen("TasksViewModel");
            Assert.Equal(ActionStatus.ToDo, await _app.Until(() => Stored(706), s => s == ActionStatus.ToDo));
            Assert.Contains(tasks.ToDoTasks, t => t.ProtocolAction.TaskId == 706);
            Assert.DoesNotContain(tasks.DoneTasks, t => t.ProtocolAction.TaskId == 706);

            // Cow 103's card lists the same two open tasks; done there, the task is done in the list too.
            await tasks.ToDoTasks.First(t => t.ProtocolAction.TaskId == 707).TouchSelectedCow.ExecuteAsync();
            var card = (CowCardViewModel)await _app.Screen("CowCardViewModel");
            // The tab index is taken from the card's page types, so it follows the order of the
            // card's pages.
            _app.Host.Tab(card.PageTypes.IndexOf(typeof(CowOpenTasksViewModel)));
            var open = (CowOpenTasksViewModel)await _app.Page("CowOpenTasksViewModel");
            await _app.Until(() => open.OpenTasks.Count, n => n == 2);
            Assert.Equal(new ulong[] { 706, 707 }, open.OpenTasks.Select(t => t.ProtocolAction.TaskId).OrderBy(id => id).ToArray());
            Assert.All(open.OpenTasks, t => Assert.Equal(ActionStatus.ToDo, t.TaskStatus));
            // Marking done from the card must update the backend, and the list seen after Back
            // must show 707 as done.
            await open.OpenTasks.First(t => t.ProtocolAction.TaskId == 707).MarkTaskAsCompletedCommand.ExecuteAsync();
            Assert.Equal(ActionStatus.Completed, Stored(707));
            await _app.Host.Back();
            await _app.Screen("TasksViewModel");
            // Only 706 is left open, since 707 was completed on the card.
            Assert.Equal(new ulong[] { 706 }, tasks.ToDoTasks.Select(t => t.ProtocolAction.TaskId).ToArray());
            Assert.Contains(tasks.DoneTasks, t => t.ProtocolAction.TaskId == 707);

            // On the done tab the responsible filter keeps the tasks alice did.
            await _app.Host.Tap("FilterCommand");
            await _app.Screen("TaskFilterViewModel");
            await _app.Host.Tap("SelectResponsibleFilterCommand");
            var responsibles = (ResponsibleFilterViewModel)await _app.Screen("ResponsibleFilterViewModel");
            // Listed: who did the done tasks, bob too, who has no avatar.
            Assert.Equal(new ulong[] { 1, 2 }, (await _app.Until(() => responsibles.Responsibles.ToList(), r => r.Count > 1)).Select(r => r.Id).ToArray());
            await _app.Host.Tap("SelectResponsibleCommand", "@Responsibles[0]");
            await _app.Screen("TaskFilterViewModel");
            await _app.Host.Tap("ApplyFiltersCommand");
            await _app.Screen("TasksViewModel");
            // With user 1 chosen, only 707 is left among the done tasks.
            Assert.Equal(new ulong[] { 707 }, tasks.DoneTasks.Select(t => t.ProtocolAction.TaskId).ToArray());
        }
    }

    [Collection("app")]
    public class SkippedTaskTests
    {
        private readonly AppFixture _app;

        public SkippedTaskTests(AppFixture app) => _app = app;

        /// <summary>
        /// Does not open the dairy itself, so it can also be called again after a reload.
        /// </summary>
        private async Task<TasksViewModel> OpenTasks()
        {
            _app.Host.Tab(2);
            var lists = (WorklistsViewModel)await _app.Page("WorklistsViewModel");
            await _app.Until(() => lists.Lists.Count(l => l is TaskViewModel && l.DetailStatus == DetailStatus.Complete), n => n == 1);
            await _app.Host.Tap("SelectListCommand", $"@Lists[{lists.Lists.ToList().FindIndex(l => l is TaskViewModel)}]");
            var landing = (TaskLandingViewModel)await _app.Screen("TaskLandingViewModel");
            await _app.Until(() => landing.Pens.Count, n => n > 0);
            await _app.Host.Tap("SelectPenCommand", "@Pens[0]");
            var tasks = (TasksViewModel)await _app.Screen("TasksViewModel");
            await _app.Until(() => tasks.ToDoTasks.Count, n => n > 0);
            return tasks;
        }

        // Opens today's tasks of dairy 101 and skips task 708.
        private async Task<TasksViewModel> SkipTask708()
        {
            await _app.OpenDairy101();
            var tasks = await OpenTasks();
            // Task 708's row is looked up among the open tasks and skipped from there.
            await _app.Host.Tap("SelectTaskCommand", $"@ToDoTasks[{tasks.ToDoTasks.ToList().FindIndex(t => t.ProtocolAction.TaskId == 708)}]");
            await _app.Host.Tap("MarkTaskAsSkippedCommand");
            return tasks;
        }

        [Fact]
        public async Task SkippedTask_StaysInTodaysDoneListAfterAReload()
        {
            // Holds the backend task itself; finally resets its fields in place rather than
            // swapping in a kept record.
            var task = _app.Store.Herds[101].Tasks.First(t => t.Id == 708);
            try
            {
                var tasks = await SkipTask708();
                // Skipping must set the backend status to Skipped by the time the tap has
                // finished.
                Assert.Equal(ActionStatus.Skipped, task.ActionStatus);

                // Reloaded from the lists and opened again, the done list still holds it.
                await _app.Host.Back();
                await _app.Screen("TaskLandingViewModel");
                await _app.Host.Back();
                await _app.Page("WorklistsViewModel");
                // Refreshes the lists before reopening the tasks, so the done list is built again
                // from the backend.
                await _app.Host.Tap("RefreshWorklistCommand");
                tasks = await OpenTasks();
                // A skipped task must still appear in today's done list, with status Skipped.
                Assert.Contains(await _app.Until(() => tasks.DoneTasks.ToList(), d => d.Any(t => t.ProtocolAction.TaskId == 708)), t => t.ProtocolAction.TaskId == 708 && t.TaskStatus == ActionStatus.Skipped);
            }
            finally { (task.ActionStatus, task.CompletedAt) = (ActionStatus.ToDo, null); }
        }

        [Fact]
        public async Task SkippedTask_SwipedOnTheDoneTab_IsOpenAgainAfterConfirming()
        {
            var task = _app.Store.Herds[101].Tasks.First(t => t.Id == 708);
            try
            {
                var tasks = await SkipTask708();
                // The done tab shows the done tasks through its fragment, where a swipe undoes one.
                _app.Host.Tab(1);
                Assert.Equal(TaskTabs.Done, tasks.CurrentTaskTab);
                // The host's rendered text must include the done fragment's row for cow 106's
                // task.
                Assert.Contains("== TaskDoneFragment: 106 | VACCINE DOSE 1 |", _app.Host.Describe());
                // Swipes the done row at 708's index, which opens the confirmation dialog.
                _app.Host.Swipe(tasks.DoneTasks.ToList().FindIndex(t => t.ProtocolAction.TaskId == 708));
                await _app.Screen("MorpheusDialogViewModel");
                await _app.Host.Tap("SecondaryActionCommand");
                await _app.Screen("TasksViewModel");
                Assert.Equal(ActionStatus.ToDo, await _app.Until(() => task.ActionStatus, s => s == ActionStatus.ToDo));
                Assert.Contains(tasks.ToDoTasks, t => t.ProtocolAction.TaskId == 708);
            }
            finally { (task.ActionStatus, task.CompletedAt) = (ActionStatus.ToDo, null); }
        }
    }

    public class TaskFilterTests
    {
        /// <summary>
        /// Builds a row with the given protocol number, user and status, dated now, for cow number
        /// 1; null is passed for the first two arguments.
        /// </summary>
        private static TaskItemViewModel Task(int protocol, ulong user, ActionStatus status = ActionStatus.ToDo) =>
            new TaskItemViewModel(null, null, new ProtocolAction { ProtocolNumber = protocol, UserId = user, ActionStatus = status, ActionDate = DateTimeOffset.Now },
                new CowIndexViewModel(new CowIndex { CowNumber = 1 }, 0, false));

        [Fact]
        public void ProtocolAndResponsibleFilters_KeepTheChosenProtocolNumberAndUser()
        {
            // Matches on ProtocolNumber 3: a task of protocol 4 is rejected even though the user
            // is the same.
            var ovsynch = new FilterProtocol(new ProtocolPlan { ProtocolNumber = 3, ProtocolName = "Ovsynch 56" });
            Assert.True(ovsynch.ApplyFilter(Task(3, 1)));
            Assert.False(ovsynch.ApplyFilter(Task(4, 1)));

            // Matches the responsible's id against the task's UserId.
            var bob = new FilterResponsible(new Responsible { Id = 2 });
            Assert.True(bob.ApplyFilter(Task(3, 2)));
            Assert.False(bob.ApplyFilter(Task(3, 1)));

            // With both filters added, a task must pass each of them: (3, 2) passes, while (4, 2)
            // fails the protocol check.
            var both = new FilterComposite();
            both.Add(ovsynch);
            both.Add(bob);
            Assert.True(both.ApplyFilter(Task(3, 2)));
            Assert.False(both.ApplyFilter(Task(4, 2)));
            both.Clear();
            // After Clear, the composite accepts a task that neither earlier filter would have
            // accepted.
            Assert.True(both.ApplyFilter(Task(4, 1)));
        }

        [Fact]
        public void StatusFilter_SplitsDoneTasksIntoCompletedAndSkipped()
        {
            // Completed keeps only completed tasks and rejects skipped ones, while AllTaskStatus
            // accepts skipped tasks too.
            Assert.True(new FilterStatus(TaskStatusOptions.Completed).ApplyFilter(Task(1, 1, ActionStatus.Completed)));
            Assert.False(new FilterStatus(TaskStatusOptions.Completed).ApplyFilter(Task(1, 1, ActionStatus.Skipped)));
            Assert.True(new FilterStatus(TaskStatusOptions.Skipped).ApplyFilter(Task(1, 1, ActionStatus.Skipped)));
            Assert.True(new FilterStatus(TaskStatusOptions.AllTaskStatus).ApplyFilter(Task(1, 1, ActionStatus.Skipped)));
        }
    }
}
