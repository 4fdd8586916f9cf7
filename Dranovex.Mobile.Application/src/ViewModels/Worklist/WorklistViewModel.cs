/*
 * Shows one open worklist with its derived progress and status, and the pens its cows are split
 * into. The constructor takes counts from the open worklist summary and picks a status. SetPens
 * later builds one pen view model per pen number and places each cow's animal view model both in
 * its pen and in the list-wide Animals. It then adds an all-pens entry at the front and has every
 * pen set its animal statuses from the worklist service.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;
using System.Linq;
using MvvmCross.Plugin.Messenger;
using NodaTime;
using System;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public class WorklistViewModel : ListViewModel
    {
        private readonly IBatchEntryService _batchEntryService;
        private readonly IWorklistService _worklistService;

        private List<CowItemDefinition> _itemDefinitions;
        private IList<EventEntryDefinition> _eventsDefinitions;
        /// <summary>
        /// Running list of every animal across pens; Animals is replaced from it after each cow is
        /// added.
        /// </summary>
        private List<WorklistAnimalViewModel> _animals;

        public WorklistViewModel(IBatchEntryService batchEntryService,
            IMorpheusNavigationService navigationService,
            IWorklistService worklistService, HerdOpenWorklist openWorklist, IHerdService herdService, IDairyService dairyService) : base(openWorklist, navigationService, herdService, dairyService)
        {
            _batchEntryService = batchEntryService;
            _worklistService = worklistService;
            StatusDoneAnimals = OpenWorklist.ClosedChangeCount + OpenWorklist.DeliveredChangeCount;
            StatusTotalAnimals = OpenWorklist.TodoCount;
            ClosedPlusToBeProcessed = OpenWorklist.OpenChangeCount + OpenWorklist.ClosedChangeCount + OpenWorklist.DeliveredChangeCount;
            SetStatus();
            Animals = new MorpheusObservableCollection<WorklistAnimalViewModel>();
            _animals = new List<WorklistAnimalViewModel>();
        }

        public override void SetStatus()
        {
            var status = WorklistStatusViewModel.ListStatus.ToDo;

            // Checks run in priority order: any open change means InProgress, else any closed one
            // means Queued, else delivered ones mean Processed. Example: open 0, closed 0 and
            // delivered 3 give a sum of 3 and Processed. By the last branch open and closed are
            // zero and the sum is not, so delivered is positive there.
            if (ClosedPlusToBeProcessed == 0)
                status = WorklistStatusViewModel.ListStatus.ToDo;
            else if (OpenWorklist.OpenChangeCount > 0)
                status = WorklistStatusViewModel.ListStatus.InProgress;
            else if (OpenWorklist.ClosedChangeCount > 0)
                status = WorklistStatusViewModel.ListStatus.Queued;
            else if (OpenWorklist.DeliveredChangeCount == OpenWorklist.TodoCount || OpenWorklist.DeliveredChangeCount > 0)
                status = WorklistStatusViewModel.ListStatus.Processed;

            Status = new WorklistStatusViewModel(status);
        }


        public override string Title => OpenWorklist.ListName;
        public IMvxMessenger Messenger { get; set; }

        public string WorkListDateFormatter =>
            UserViewModel.UseMilitaryTime ? AppResources.DateTimeFormat24H : AppResources.DateTimeFormat12H;

        public override string ProgressLabel => $"{ClosedPlusToBeProcessed}/{StatusTotalAnimals} {LocalizedResources.Worklists_Animals}";

        public MvxObservableCollection<WorklistAnimalViewModel> Animals { get; }

        public override void SetPens()
        {
            // Definitions are loaded before the cows are assigned, because each new animal view
            // model is built with them.
            _itemDefinitions = _herdService.GetCowItemsDefinitionAsync().ToList();
            _eventsDefinitions = _batchEntryService.LoadEventDefinitions();
            _animals.Clear();
            Pens.Clear();

            foreach (var worklistCow in Worklist.DairyCows)
                AssignPen(worklistCow);

            var allPens = AllPensFeatureValidation();

            Pens = new MvxObservableCollection<PenViewModel>(allPens);

            // The foreach casts each entry, the all-pens one included, to WorklistPenViewModel, so
            // every item in Pens has to be of that type.
            foreach (WorklistPenViewModel pen in Pens)
            {
                pen.SetAnimalStatuses();
            }
        }

        private List<PenViewModel> AllPensFeatureValidation()
        {
            // Pens are ordered by number and the all-pens entry with -1 goes first. It is given
            // this view model's own Animals collection rather than a copy, so it lists every
            // assigned cow.
            var allPens = Pens.OrderBy(p => p.PenNumber).ToList();
            allPens.Insert(0, new AllPensTodoLists(NavigationService, _worklistService, _batchEntryService, _herdService, _dairyService)
            {
                WorklistId = Id,
                PenNumber = -1,
                WorklistTitle = Worklist.ListName,
                Animals = Animals
            });

            return allPens;
        }

        private void AssignPen(WorklistCow worklistCow)
        {
            var worklistHerdCows = NavigationService.Herd.FirstOrDefault(c => c.Index.CowNumber == worklistCow.CowNumber);

            // A cow not found in the herd by cow number gets no pen and no animal entry.
            if (worklistHerdCows is null) return;

            WorklistPenViewModel newPenToAdd = null;
            if (!Pens.Any(p => p.PenNumber == worklistCow.PenNumber))
            {
                newPenToAdd = new WorklistPenViewModel(NavigationService, _worklistService, _batchEntryService, _herdService, _dairyService)
                {
                    WorklistId = Id,
                    PenNumber = worklistCow.PenNumber,
                    WorklistTitle = Worklist.ListName,
                };
                Pens.Add(newPenToAdd);
            }

            // Example: cows in pens 3, 3 and 5 create pens 3 and 5 once each, and the second pen-3
            // cow joins the pen already there.
            var newWorklistPen = (newPenToAdd ?? Pens.FirstOrDefault(p => p.PenNumber == worklistCow.PenNumber)) as WorklistPenViewModel;
            var worklistAnimal = new WorklistAnimalViewModel(NavigationService, worklistHerdCows, worklistCow, Worklist.Id, 0, Worklist.DisplayedItems, Worklist.ReferencedItems, _eventsDefinitions, _itemDefinitions);
            var animals = newWorklistPen?.Animals.ToList();
            animals?.Add(worklistAnimal);
            // The pen's animals are copied, extended and swapped in with ReplaceWith, and the full
            // Animals list is rebuilt from _animals on every call.
            newWorklistPen?.Animals.ReplaceWith(animals);
            _animals.Add(worklistAnimal);
            Animals.ReplaceWith(_animals);
        }
    }
}
