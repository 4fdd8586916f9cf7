/*
 * Tracks worklist progress and animal statuses for one pen, or for all pens when the pen number is
 * -1. The owning list view model fills Animals first. Refresh then reads worklist changes and
 * queued changes from the worklist service, keeps those for this pen and its animals, and derives
 * the done, closed, to-be-processed and failed counts behind the progress label and the
 * system-fail banner. SetAnimalStatuses reads the same two sources and writes each animal's
 * status, marked date, identification type and list-type flags.
 */
using System.Linq;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Application.ViewModels.Tasks;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public class WorklistPenViewModel : PenViewModel
    {
        /// <summary>
        /// A PenNumber of -1 stands for all pens, and the pen filters below then let every change
        /// through whatever its pen number.
        /// </summary>
        private const int DefaultAllPenNumber = -1;
        private readonly IWorklistService _worklistService;
        private int _toBeProcessedAnimals;
        private int _failedClosedAnimals;
        private bool _showSystemFail;
        private string _systemFailMessage;


        public WorklistPenViewModel(IMorpheusNavigationService navigationService,
             IWorklistService worklistService,
              IBatchEntryService batchEntryService,
              IHerdService herdService,
              IDairyService dairyService) : base(navigationService, herdService)
        {
            _worklistService = worklistService;
            EventHelper = new VetlistHelper(batchEntryService, dairyService, NavigationService, herdService);
            // Starts empty and is filled from outside; Refresh and SetAnimalStatuses match changes
            // against these cows, so they only find anything once it is populated.
            Animals = new MvxObservableCollection<WorklistAnimalViewModel>();
        }

        /// <summary>
        /// Pen correction is offered when the user may write to the dairy.
        /// </summary>
        public YesNoOption CanPenCorrect => NavigationService.CurrentDairyWriteAccess ? YesNoOption.Yes : YesNoOption.No;

        public int ToBeProcessedAnimals
        {
            get => _toBeProcessedAnimals;
            set
            {
                _toBeProcessedAnimals = value;
                RaisePropertyChanged(nameof(ToBeProcessedAnimals));
                // ProgressLabel is derived rather than stored, so its change is raised here as
                // well to make a bound label read it again.
                RaisePropertyChanged(nameof(ProgressLabel));
            }
        }

        public int FailedClosedAnimals
        {
            get => _failedClosedAnimals;
            set
            {
                _failedClosedAnimals = value;
                RaisePropertyChanged(nameof(FailedClosedAnimals));
            }
        }

        public override bool ShowSystemFail
        {
            get => _showSystemFail;
            set
            {
                _showSystemFail = value;
                RaisePropertyChanged(nameof(ShowSystemFail));
            }
        }

        public override string SystemFailMessage
        {
            get => _systemFailMessage;
            set
            {
                _systemFailMessage = value;
                RaisePropertyChanged(nameof(SystemFailMessage));
            }
        }

        public override int TotalItems => Animals.Count;

        public VetlistHelper EventHelper { get; }

        public MvxObservableCollection<WorklistAnimalViewModel> Animals { get; set; }

        public override string ProgressLabel => $"{DoneItems}/{TotalItems} {LocalizedResources.Worklists_Animals}";

        public override void Refresh()
        {
            var changeStatusesToFetch = new List<ChangeStatus>
            {
                ChangeStatus.ToDo,
                ChangeStatus.Delivered,
                ChangeStatus.Open,
                ChangeStatus.ClosedSystemFail,
                ChangeStatus.ClosedFromCanceledList
            };
            // Only changes for cows present in Animals count, and GroupBy keeps the first change
            // per cow, so a cow with several changes is counted once.
            var onlineChanges = _worklistService.GetWorklistChanges(NavigationService.CurrentDairy.Model.Id, WorklistId, changeStatusesToFetch)
                .Where(c => c.PenNumber == PenNumber || PenNumber == DefaultAllPenNumber)
                .Where(o => Animals.Any(a => a?.WorklistCow?.DairyCowId == o.DairyCowId))
                .GroupBy(i => i.DairyCowId).Select(c => c.First()).ToList();


            // A queued change counts only when it is not Closed and its cow has no online change,
            // so no cow is counted from both lists.
            var onlineQueuedChanges = _worklistService.GetQueuedWorklistChanges(NavigationService.CurrentDairy.Model.Id, WorklistId, PenNumber)
                .Where(x => x.ChangeStatus != ChangeStatus.Closed)
                .Where(x => !onlineChanges.Any(o => o.DairyCowId == x.DairyCowId))
                .GroupBy(i => i.DairyCowId).Select(c => c.First()).ToList();

            DoneItems = onlineChanges.Count + onlineQueuedChanges.Count;

            CloseItems = onlineChanges.Count(c => c.ChangeStatus == ChangeStatus.Delivered
                || c.ChangeStatus == ChangeStatus.ClosedSystemFail
                || c.ChangeStatus == ChangeStatus.ClosedFromCanceledList);

            ToBeProcessedAnimals = onlineChanges.Where(c => c.ChangeStatus == ChangeStatus.ToDo || c.ChangeStatus == ChangeStatus.Open).Count() + onlineQueuedChanges.Count;
            FailedClosedAnimals = onlineChanges.Count(c => c.ChangeStatus == ChangeStatus.ClosedSystemFail);
            ShowSystemFail = FailedClosedAnimals > 0;

            // The message is only rewritten when failures exist; with none it keeps its last text
            // and is just hidden through ShowSystemFail.
            if(ShowSystemFail)
                SystemFailMessage = string.Format(LocalizedResources.Worklist_System_Fails_Message, FailedClosedAnimals);
        }

        public void SetAnimalStatuses()
        {
            var currentdairyId = NavigationService.CurrentDairy.Model.Id;
            var changes = _worklistService.GetWorklistChanges(currentdairyId, WorklistId, null)
                .Where(c => c.PenNumber == PenNumber || PenNumber == DefaultAllPenNumber)
                .ToList();

            var queued = PenNumber == DefaultAllPenNumber
                ? _worklistService.GetQueuedWorklistChanges(currentdairyId, WorklistId, DefaultAllPenNumber).ToList()
                : _worklistService.GetQueuedWorklistChanges(currentdairyId, WorklistId, PenNumber).ToList();

            // With nothing to match, the animals keep their current values.
            if (!Animals.Any() && !changes.Any() && !queued.Any()) return;

            foreach (var animal in Animals)
            {
                // A null entry ends the whole loop, so animals after it keep their previous
                // values.
                if (animal is null) return;

                // Cleared first so an animal without a change ends with no status instead of an
                // old one.
                animal.Status = null;
                var change = changes.FirstOrDefault(c => c.DairyCowId == animal.WorklistCow?.DairyCowId);
                if (change is null && queued.Any())
                {
                    var queuedLocal =
                        queued.FirstOrDefault(c => c.DairyCowId == animal.WorklistCow?.DairyCowId);
                    // Queued entries are mapped to the herd change shape so both sources feed the
                    // same assignments below.
                    change = queuedLocal is null ? null : Mapper.QueuedToHerdChange(queuedLocal);
                }
                if (change is null) continue;
                // A deleted change shows no status, yet its date and identification type are still
                // copied.
                animal.Status = change.IsDeleted ? (ChangeStatus?)null : change.ChangeStatus;
                animal.MarkedDate = change.CreatedAt;
                animal.IdentificationType = change.IdentificationType;
                // Without a current list the vet flag follows whether the status is Closed; with
                // one it follows the list type, as do the hospital and event flags, which are
                // false when no list is set.
                animal.IsVetListAnimal = NavigationService.CurrentList is null
                    ? animal.Status == ChangeStatus.Closed
                    : NavigationService.CurrentList.ListType == WorklistType.Veterinary;
                animal.IsHospitalListAnimal =
                    NavigationService.CurrentList != null && NavigationService.CurrentList.ListType == WorklistType.Hospital;
                animal.IsEventListAnimal =
                    NavigationService.CurrentList != null && NavigationService.CurrentList.ListType == WorklistType.Event;
            }
        }
    }
}
