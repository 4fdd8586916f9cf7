using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.VisualStudio.Threading;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using NodaTime;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public partial class WorklistAnimalsViewModel : BaseViewModel<WorklistPenViewModel>
    {
        /// <summary>
        /// Returns the first cow in the current worklist that has an item whose ItemNumber is a
        /// scannable id item number, where either the cow's DairyCowId equals cowId or that item's
        /// DisplayValue equals eid. Even a cowId match needs such an item to exist. Returns null
        /// when no cow qualifies.
        /// </summary>
        private async Task<WorklistCow> GetCowItem(string eid, ulong cowId)
        {
            foreach (var penCow in NavigationService.CurrentList?.Worklist.DairyCows)
            {
                foreach (var item in penCow.Items)
                {
                    if (NavigationService.DairyScannableIdsItems.Contains(item.ItemNumber)&&(penCow?.DairyCowId == cowId||item?.DisplayValue==eid))
                        return await Task.FromResult(penCow);
                }
            }
            return await Task.FromResult<WorklistCow>(null);
        }


        /// <summary>
        /// DisableActions is true for the whole run and is reset on both the early return and
        /// normal completion.
        /// </summary>
        public async Task MarkedAnimalQueue()
        {
            DisableActions = true;

            // An animal that already has any status is left untouched.
            if (SelectedAnimal?.Status != null)
            {
              DisableActions = false;
                return;
            }

            SetQueueAnimalStatus();

            // A change is queued and the animal leaves the to-do list only when it belongs to the
            // viewed pen or all pens are shown. An animal from another pen is still appended to
            // the queue list below.
            if (SelectedAnimal.WorklistCow.PenNumber == WorklistPen.PenNumber || AllPenMode)
            {
                _worklistService.QueueWorklistChange(GetWorklistChangeQueue(SelectedAnimal));
                _toDoAnimals.Remove(SelectedAnimal);
                ToDoAnimals.ReplaceWith(_toDoAnimals.ToList());
            }
            // AddLast keeps the queue in marking order, and the bound collection is rebuilt from a
            // ToList snapshot of the linked list.
            _queueAnimals.AddLast(SelectedAnimal);
            QueuedAnimals.ReplaceWith(_queueAnimals.ToList());
            await RaisePropertyChanged(nameof(SelectedAnimal.Status));
            await RaisePropertyChanged(nameof(QueueCount));
            await RaisePropertyChanged(nameof(HasQueueAnimals));
            await RaisePropertyChanged(nameof(DeliveredCount));
            await RaisePropertyChanged(nameof(HasQueueChanges));
            await RaisePropertyChanged(nameof(HasEventOptions));
            await RaisePropertyChanged(nameof(ToDoAnimals));
            await RaisePropertyChanged(nameof(QueuedAnimals));
            MarkedQueue?.Invoke(this, EventArgs.Empty);
            DisableActions = false;
        }

        /// <summary>
        /// Proceeds only for an animal with no status or a Queued one. Any exception is logged and
        /// not rethrown.
        /// </summary>
        public async Task MarkedAnimalDone()
        {
            try
            {
                if (SelectedAnimal?.Status != null&&SelectedAnimal?.Status!=ChangeStatus.Queued)
                {
                    return;
                }

                SetDoneAnimalStatus();
                
                var workListChange = GetWorklistChange(SelectedAnimal);
                
                // Branches on the status as SetDoneAnimalStatus leaves it.
                if (SelectedAnimal?.Status == ChangeStatus.Queued)
                {
                    NavigationService.FirebaseTracker.AddLog($"{nameof(WorklistAnimalsViewModel)} - Queued Animal - CowNumber: {SelectedAnimal?.CowNumber} - WorklistId: {SelectedAnimal?.WorklistId} - PenNumber: {SelectedAnimal?.WorklistCow?.PenNumber}", PriorityLevel.Trace, Tags.Trace);
                    // The result maps DairyCowId to a flag. A true flag for this cow moves the
                    // animal, and a false flag undoes the status and withdraws the change. A
                    // missing entry leaves both as they are.
                    var dairyCows = await QueueAndProcessChange(workListChange);
                    if (dairyCows!=null&&dairyCows.ContainsKey(SelectedAnimal.WorklistCow.DairyCowId) && dairyCows[SelectedAnimal.WorklistCow.DairyCowId])
                    {
                        // Only an animal of the viewed pen goes on the done list here, with no
                        // all-pen check. It leaves the queue either way.
                        if (SelectedAnimal?.WorklistCow?.PenNumber == WorklistPen?.PenNumber)
                        {
                            _doneAnimals.AddFirst(SelectedAnimal); //adds the animal to top of list
                            DoneAnimals.ReplaceWith(_doneAnimals.ToList());
                        }
                        _queueAnimals.Remove(SelectedAnimal); // Removes the animal from the queue list
                        QueuedAnimals.ReplaceWith(_queueAnimals.ToList());
                        await RaisePropertyChanged(nameof(SelectedAnimal.Status));
                        await RaisePropertyChanged(nameof(QueueCount));
                        await RaisePropertyChanged(nameof(DeliveredCount));
                        await RaisePropertyChanged(nameof(HasQueueChanges));
                        await RaisePropertyChanged(nameof(HasEventOptions));
                        MarkedDone?.Invoke(this, EventArgs.Empty);
                        UpdateQueue?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        // Clearing the status lets both mark methods accept the animal again. The
                        // same change object built above is removed from the service.
                        if (dairyCows.ContainsKey(SelectedAnimal.WorklistCow.DairyCowId)&&!dairyCows[SelectedAnimal.WorklistCow.DairyCowId])
                        {
                            SelectedAnimal.Status = null;
                            _worklistService.RemoveWorklistChange(workListChange);
                        }
                    }
                    
                    
                }
                else
                {
                    NavigationService.FirebaseTracker.AddLog($"{nameof(WorklistAnimalsViewModel)} - Done Animal - CowNumber: {SelectedAnimal?.CowNumber} - WorklistId: {SelectedAnimal?.WorklistId} - PenNumber: {SelectedAnimal?.WorklistCow?.PenNumber}", PriorityLevel.Trace, Tags.Trace);
                    var dairyCows = await QueueAndProcessChange(workListChange);
                    if (dairyCows!=null&&dairyCows.ContainsKey(SelectedAnimal.WorklistCow.DairyCowId) && dairyCows[SelectedAnimal.WorklistCow.DairyCowId])
                    {
                        ReconcileAnimalsInQueue();
                        // Reads NavigationService.AllPenMode, whereas MarkedAnimalQueue reads
                        // AllPenMode. UpdateQueue fires only when the animal was actually in the
                        // queue.
                        if (SelectedAnimal?.WorklistCow?.PenNumber == WorklistPen?.PenNumber||NavigationService.AllPenMode)
                        {
                            _toDoAnimals.Remove(SelectedAnimal); // Removes the animal from the queue list
                            _doneAnimals.AddFirst(SelectedAnimal); //adds the animal to top of list
                            ToDoAnimals.ReplaceWith(_toDoAnimals.ToList());
                            DoneAnimals.ReplaceWith(_doneAnimals.ToList());
                            if (_queueAnimals.Contains(SelectedAnimal))
                            {
                                _queueAnimals.Remove(SelectedAnimal);
                                QueuedAnimals.ReplaceWith(_queueAnimals.ToList());
                                UpdateQueue?.Invoke(this, EventArgs.Empty);
                                RaisePropertyChanged(nameof(HasQueueChanges));
                            }
                            
                        }
                            // These notifications and MarkedDone fire whenever the flag is true,
                            // even when the pen check left the lists unchanged.
                            await RaisePropertyChanged(nameof(SelectedAnimal.Status));
                            await RaisePropertyChanged(nameof(QueueCount));
                            await RaisePropertyChanged(nameof(DeliveredCount));
                            await RaisePropertyChanged(nameof(ToDoAnimals));
                            await RaisePropertyChanged(nameof(DoneAnimals));
                            await RaisePropertyChanged(nameof(QueuedAnimals));
                            MarkedDone?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        // Same rollback as in the queued branch.
                        if (dairyCows.ContainsKey(SelectedAnimal.WorklistCow.DairyCowId)&&!dairyCows[SelectedAnimal.WorklistCow.DairyCowId])
                        {
                            SelectedAnimal.Status = null;
                            _worklistService.RemoveWorklistChange(workListChange);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A status set before the failure is not reverted here.
                NavigationService?.FirebaseTracker?.LogException(ex);
            }
        }
    }
}
