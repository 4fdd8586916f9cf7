/*
 * A pen row for the task list that holds the TaskItemViewModel rows of one pen and reports
 * progress over them. TotalItems is the row count, and Refresh recounts DoneItems from rows whose
 * status is Completed or Skipped, then raises the progress properties, so it must be called after
 * statuses change for the label to update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Data.Entities;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    public class TaskPenViewModel : PenViewModel
    {
        private bool _showSystemFail = false;
        private string _systemFailMessage = string.Empty;
        public TaskPenViewModel(IMorpheusNavigationService navigationService, IHerdService herdService) : base(navigationService, herdService)
        {
            Tasks = new MvxObservableCollection<TaskItemViewModel>();
        }

        /// <summary>
        /// With 2 of 5 rows done this reads "2/5 " followed by the localized task label.
        /// </summary>
        public override string ProgressLabel => string.Format("{0}/{1} {2}", DoneItems, TotalItems, LocalizedResources.Worklists_Task);

        /// <summary>
        /// A null Tasks collection counts as zero items.
        /// </summary>
        public override int TotalItems => Tasks?.Count ?? 0;

        public override void Refresh()
        {
            DoneItems = Tasks.Where(x => x.TaskStatus == ActionStatus.Completed || x.TaskStatus == ActionStatus.Skipped).Count();
            RaisePropertyChanged(() => DoneItems);
            RaisePropertyChanged(() => TotalItems);
            RaisePropertyChanged(() => ProgressLabel);
        }

        public MvxObservableCollection<TaskItemViewModel> Tasks { get; set; }

        public override bool ShowSystemFail
        {
            get
            {
                return _showSystemFail;
            }
            set
            {
                _showSystemFail = value;
                RaisePropertyChanged(() => ShowSystemFail);
            }
        }

        public override string SystemFailMessage
        {
            get
            {
                return _systemFailMessage;
            }
            set
            {
                // A change notification is raised so bound views show the new message at once.
                _systemFailMessage = value;
                RaisePropertyChanged(() => SystemFailMessage);
            }
        }

        /// <summary>
        /// Taken from the first row's protocol action; an empty pen yields null.
        /// </summary>
        public ulong? PenId => Tasks.FirstOrDefault()?.ProtocolAction?.PenId ?? default(ulong?);

        /// <summary>
        /// Raw protocol actions for the pen, set by the landing screen along with Tasks.
        /// </summary>
        public List<ProtocolAction> TasksAnimals { get; internal set; }
    }
}
