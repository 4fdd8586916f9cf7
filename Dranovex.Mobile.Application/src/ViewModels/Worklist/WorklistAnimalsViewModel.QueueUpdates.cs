/*
 * Returns a worklist animal to the to-do list and keeps the backing lists, the bound collections
 * and the stored changes in step. UpdateQueueList takes an animal out of the queue, or out of the
 * done list, and reinserts it in cow-number order. For veterinary-style lists, taking an animal
 * out of the done list also drops its recorded event changes. UpdateCowPenCorrectionAsync stores a
 * pen change on the selected animal, moves it into the current pen and finishes it in a way that
 * depends on the list type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
	public partial class WorklistAnimalsViewModel : BaseViewModel<WorklistPenViewModel>
	{
        async Task UpdateQueueList(WorklistAnimalViewModel animal) {
            int index;
            animal.IsSelected = false;
            // Both branches set this flag before changing the lists.
            FromUndoAction = true;

            if (animal.Status is Data.Entities.ChangeStatus.Queued) {
                SelectedAnimal = animal;
                SelectedAnimal.Status = null;
                _queueAnimals.Remove(SelectedAnimal);
                // The bound collection is rebuilt from a copy of the backing list.
                QueuedAnimals.ReplaceWith(_queueAnimals.ToList());

                // Only animals of the pen being shown go back into its to-do list here. A queued
                // animal from another pen only leaves the queue.
                if (SelectedAnimal.WorklistCow.PenNumber == WorklistPen.PenNumber) {
                    // Finds the first to-do animal with a higher cow number, which keeps the list
                    // ascending. With cow numbers 10, 20 and 30, adding 25 gives index 2 and the
                    // list 10, 20, 25, 30. FirstOrDefault gives null when no higher number exists,
                    // IndexOf then gives -1, and the animal is appended.
                    index = _toDoAnimals.IndexOf(_toDoAnimals.FirstOrDefault(a => a.WorklistCow.CowNumber > SelectedAnimal.CowNumber));
                    if (_toDoAnimals.Count > 0 && index != -1) {
                        // Inserting at the same index in both lists assumes the bound collection
                        // is in the same order as _toDoAnimals.
                        _toDoAnimals.Insert(index, SelectedAnimal);
                        ToDoAnimals.Insert(index, SelectedAnimal);
                    } else {
                        _toDoAnimals.Add(SelectedAnimal);
                        ToDoAnimals.Add(SelectedAnimal);
                    }
                }

                await RaisePropertyChanged("Status");
                await RaisePropertyChanged(nameof(QueueCount));
                await RaisePropertyChanged(nameof(HasQueueChanges));
                await RaisePropertyChanged(nameof(HasEventOptions));
                await RaisePropertyChanged(nameof(SelectedAnimal));
                await RaisePropertyChanged(nameof(ToDoAnimals));
                await RaisePropertyChanged(nameof(QueuedAnimals));
                // The event runs only after every property notification above has been awaited.
                UpdateQueue?.Invoke(this, EventArgs.Empty);
            } else {
                SelectedAnimal = animal;
                SelectedAnimal.Status = null;

                // Only these three list types keep per-animal event changes that must be undone.
                if (NavigationService.CurrentList?.ListType == WorklistType.Veterinary || NavigationService.CurrentList?.ListType == WorklistType.Healthlist || NavigationService.CurrentList?.ListType == WorklistType.Collectionlist) {
                    // A null EventChanges becomes an empty list, so the loop and the Clear below
                    // do not fail.
                    SelectedAnimal.EventChanges = SelectedAnimal.EventChanges ?? new List<EventItemChangeViewModel>();
                    foreach (var eventItem in SelectedAnimal.EventChanges) {
                        // Each change is removed from the service before the list is cleared.
                        // Clearing first would leave nothing to remove.
                        _worklistService.RemoveEventChange(SelectedAnimal.WorklistCow.DairyCowId, NavigationService.CurrentDairySummary.Id, NavigationService.CurrentUser.User.Id, eventItem.EventCode);
                    }
                    SelectedAnimal.EventChanges.Clear();
                    SelectedAnimal.WorklistCow?.Events?.Clear();
                    SelectedAnimal.StringEvents = new Dictionary<string, string>();
                    // AddedEvents is refreshed for veterinary and health lists but not for
                    // collection lists.
                    if (NavigationService.CurrentList?.ListType == WorklistType.Veterinary || NavigationService.CurrentList?.ListType == WorklistType.Healthlist) {
                        AddedEvents.ReplaceWith(SelectedAnimal.EventChanges);
                        await RaisePropertyChanged(nameof(AddedEvents));
                        await RaisePropertyChanged(nameof(HasAddedEvents));
                        await RaisePropertyChanged(nameof(ShowNoEventsAddedLabel));
                        await RaisePropertyChanged(nameof(ShowEventList));
                    }
                }

                _doneAnimals.Remove(SelectedAnimal);
                // Uses the same ordered insert as the queued branch. Here the animal goes back
                // into _toDoAnimals whatever its pen is.
                index = _toDoAnimals.IndexOf(_toDoAnimals.FirstOrDefault(a => a.WorklistCow.CowNumber > SelectedAnimal.CowNumber));
                if (_toDoAnimals.Count > 0 && index != -1)
                    _toDoAnimals.Insert(index, SelectedAnimal);
                else {
                    _toDoAnimals.Add(SelectedAnimal);
                }
                // The bound lists are rebuilt only when the animal belongs to the shown pen or all
                // pens are shown, so other pens' animals stay out of the visible lists.
                if (SelectedAnimal.WorklistCow.PenNumber == WorklistPen.PenNumber || NavigationService.AllPenMode) {
                    ToDoAnimals.ReplaceWith(_toDoAnimals.ToList());
                    DoneAnimals.ReplaceWith(_doneAnimals.ToList());
                }

                await RaisePropertyChanged(nameof(ToDoAnimals));
                await RaisePropertyChanged(nameof(DoneAnimals));
                await RaisePropertyChanged("Status");
                await RaisePropertyChanged(nameof(QueueCount));
                await RaisePropertyChanged(nameof(DeliveredCount));
                await RaisePropertyChanged(nameof(HasQueueChanges));
                await RaisePropertyChanged(nameof(HasEventOptions));
            }
        }
		
	   /// <summary>
	   /// originalPenNumber must have a value. Calling .Value on null throws
	   /// InvalidOperationException.
	   /// </summary>
	   async Task UpdateCowPenCorrectionAsync(int? originalPenNumber)
        {
            // The pen change is saved before the in-memory pen lists are changed.
            await _worklistService.UpdateWorklistCowAsync(SelectedAnimal.WorklistCow, _dairyId, NavigationService.CurrentList.Id);

            // The animal is added to the current pen first, then removed from its old pen's list
            // by cow number.
            WorklistPen.Animals.Add(SelectedAnimal);
            RemoveAnimalFromPenList(originalPenNumber.Value, SelectedAnimal.CowNumber);

            // Only an animal that already has a status has a recorded change whose pen needs
            // updating.
            if (SelectedAnimal.Status != null && SelectedAnimal.WorklistCow != null)
                await _worklistService.UpdatePenNumberOnChangeAsync(SelectedAnimal.WorklistCow.DairyCowId,
                                                                    NavigationService.CurrentUser.User.Id,
                                                                    NavigationService.CurrentDairySummary.Id,
                                                                    NavigationService.CurrentList.Id,
                                                                    GetPenId(SelectedAnimal.WorklistCow.PenNumber),
                                                                    SelectedAnimal.WorklistCow.PenNumber);

            switch (NavigationService.CurrentList.ListType)
            {
                case WorklistType.Healthlist:
                case WorklistType.Veterinary:
                case WorklistType.Collectionlist:
                    PenCorrectionVetlistMoveAction();
                    SelectedAnimal.IsSelected = true;
                    await RaisePropertyChanged(nameof(SelectedAnimal));
                    break;
                // On other list types the correction also marks the animal as done. An animal
                // without identification is selected first.
                default:
                    if (SelectedAnimal.IdentificationType == IdentificationType.NoID)
                    {
                        SelectedAnimal.IsSelected = true;
                        await RaisePropertyChanged(nameof(SelectedAnimal));
                    }
                    await PenCorrectionMarkAsDoneAction();
                    break;
            }
        }
	}
}
