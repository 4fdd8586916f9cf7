/*
 * One protocol task for a cow, as shown on the task screens. The complete, skip and undo commands
 * each set ProtocolAction.ActionStatus first and then call one shared update. That update copies
 * the status onto the matching entry in NavigationService.TodayTasks and moves the entry between
 * the to-do and done filtered lists. It then saves the action through the protocol service and
 * refreshes every bound property. Completing or skipping also plays a task sound on a background
 * task without waiting for it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.VisualStudio.Threading;
using MvvmCross.Commands;
using MvvmCross.UI;
using Dranovex.Mobile.Application.Helpers.Tasks;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    public class CowTaskItemViewModel : TaskItemViewModel
    {
        private readonly IProtocolService _protocolService;
        private readonly WorklistSoundHelper _worklistSoundHelper;

        private readonly ITheme _theme;

        public CowTaskItemViewModel(Navigation.IMorpheusNavigationService navigationService, IHerdService herdService,
            ProtocolAction protocolAction, CowIndexViewModel cowIndex, IProtocolService protocolService,
            ITheme theme, WorklistSoundHelper worklistSoundHelper, IDairyService dairyService) : base(navigationService, herdService, protocolAction,
            cowIndex)
        {
            _protocolService = protocolService;
            _worklistSoundHelper = worklistSoundHelper;

            // Each command changes the status and then calls UpdateProtocolActionStatusAsync,
            // which reads that new status, so the assignment has to come first.
            MarkTaskAsCompletedCommand = new MvxAsyncCommand(MarkTaskAsCompletedCommandExecuteAsync);
            MarkTaskAsSkippedCommand = new MvxAsyncCommand(MarkTaskAsSkippedCommandExecuteAsync);
            UndoCommand = new MvxAsyncCommand(UndoCommandExecuteAsync);
            _theme = theme;
        }

        public IMvxAsyncCommand MarkTaskAsCompletedCommand { get; }
        public IMvxAsyncCommand MarkTaskAsSkippedCommand { get; }
        public IMvxAsyncCommand UndoCommand { get; }

        public bool IsOverdue => (ProtocolAction.ActionStatus == ActionStatus.ToDo ||
                                  ProtocolAction.ActionStatus == ActionStatus.ToDo) &&
                                 DateTimeOffset.Now.Date > ProtocolAction.ActionDate.DateTime;

        public MvxColor StatusColor
        {
            get
            {
                switch (ProtocolAction.ActionStatus)
                {
                    case ActionStatus.Completed:
                        return _theme.GreenTaskStatus;
                    case ActionStatus.Skipped:
                        return _theme.YellowTaskStatus;
                    default:
                        return _theme.BlueV2;
                }
            }
        }

        public string TaskStatusCowcardDisplay
        {
            get
            {
                switch (ProtocolAction.ActionStatus)
                {
                    case ActionStatus.ToDo:
                        return LocalizedResources.Misc_ToDo.ToUpper();
                    case ActionStatus.Completed:
                        return LocalizedResources.Misc_Completed.ToUpper();
                    case ActionStatus.Skipped:
                        return LocalizedResources.Misc_Skipped.ToUpper();
                    default:
                        // Statuses other than the three named ones show nothing.
                        return string.Empty;
                }
            }
        }

        public string ProtocolLabel => LocalizedResources.Protocol_Cell_Label.ToUpper();

        public string RemarkLabel => LocalizedResources.Remark_Cell_Label.ToUpper();

        public string TaskLabel => LocalizedResources.Task_Cell_Label.ToUpper();

        private async Task MarkTaskAsCompletedCommandExecuteAsync()
        {
            ProtocolAction.ActionStatus = ActionStatus.Completed;
            await UpdateProtocolActionStatusAsync();

            // Runs after the save has been awaited and is not awaited itself, so the command ends
            // without waiting for the sound, and this method does not observe the sound's errors.
            _ = Task.Run(async () => await _worklistSoundHelper.PlayTaskSound(NavigationService.CurrentDairySummary.Id, ProtocolAction.ActionStatus, TaskNameOriginal));
        }

        private async Task UpdateProtocolActionStatusAsync()
        {
            try
            {
                // The shared entry is found by TaskId and may be a different object from this one.
                // Its fields are therefore copied over so the task lists stay in step.
                var currentTask =
                    NavigationService.TodayTasks?.FirstOrDefault(x =>
                        x.ProtocolAction.TaskId == ProtocolAction?.TaskId);
                if (currentTask != null)
                {
                    currentTask.ProtocolAction.ActionStatus = ProtocolAction.ActionStatus;

                    currentTask.ProtocolAction.IdentificationType = NavigationService.IdentificationType;
                    currentTask.ProtocolAction.UserId = NavigationService.CurrentUser.User.Id;

                    // Pen correction runs only when a matching shared task exists and a task list
                    // is open.
                    if (NavigationService.CurrentTaskList != null)
                        await NavigationService.CurrentTaskList.PenCorrectionOnUndoActionAsync(this);
                }
                // The identification type and user are stamped on this action whether or not a
                // shared entry was found.
                ProtocolAction.IdentificationType = NavigationService.IdentificationType;
                ProtocolAction.UserId = NavigationService.CurrentUser.User.Id;
                CheckOpenTaskFilters(currentTask);
                await _protocolService.UpdateProtocolActionAsync(ProtocolAction);
                // All properties are refreshed so status colour, labels and IsOverdue follow the
                // new status.
                await this.RaiseAllPropertiesChanged();
            }
            catch (Exception ex)
            {
                // Errors are reported to diagnostics and Firebase and not rethrown, so the command
                // itself completes normally.
                AppCenter.DiagnosticsHelper.Instance?.ProcessException(ex);
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }

        /// <summary>
        /// Does nothing without a shared entry. A completed or skipped task leaves the to-do list
        /// and joins the done list if no done filter is set or the filter accepts it. Any other
        /// status does the reverse using the to-do filter.
        /// </summary>
        private void CheckOpenTaskFilters(TaskItemViewModel currentTask)
        {
            if (currentTask == null)
                return;
            if (currentTask?.ProtocolAction.ActionStatus == ActionStatus.Completed ||
                currentTask?.ProtocolAction.ActionStatus == ActionStatus.Skipped)
            {
                NavigationService.TodoFilteredTask?.Remove(currentTask);
                if (NavigationService.OpenTaskFilterDone == null ||
                    NavigationService.OpenTaskFilterDone.ApplyFilter(currentTask))
                    NavigationService.DoneFilteredTask?.Add(currentTask);
            }
            else
            {
                NavigationService.DoneFilteredTask?.Remove(currentTask);
                if (NavigationService.OpenTaskFilterTodo == null ||
                    NavigationService.OpenTaskFilterTodo.ApplyFilter(currentTask))
                    NavigationService.TodoFilteredTask?.Add(currentTask);
            }
        }
 
        private async Task UndoCommandExecuteAsync()
        {
            ProtocolAction.ActionStatus = ActionStatus.ToDo;
            await UpdateProtocolActionStatusAsync();
        }

        private async Task MarkTaskAsSkippedCommandExecuteAsync()
        {
            ProtocolAction.ActionStatus = ActionStatus.Skipped;
            await UpdateProtocolActionStatusAsync();

            _ = Task.Run(async () => await _worklistSoundHelper.PlayTaskSound(NavigationService.CurrentDairySummary.Id, ProtocolAction.ActionStatus, TaskNameOriginal));
        }
    }
}
