/*
 * Handles a synchronous scan or tap on the worklist animals screen and decides whether to clear
 * the selection, select the animal, flag it as being in the wrong pen, or report it as not found.
 * A null animal only clears the selection. In search mode, the previous animal's recheck state is
 * saved first. The Animals collection is then rebuilt from _tempAnimalsData, and the scanned
 * animal is swapped for its rebuilt copy by cow number. Animals on a worklist then get a pen
 * check, and animals with WorklistId 0 that still exist in the herd can end in a buzz and the
 * ScannedAnimalNotFound event. Other paths reach the shared selection step, which keeps
 * SelectedAnimal, _selectedCowNumber and DairyCowId in step and picks the needed or done sound.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Dranovex.Mobile.Application.Commands;
using Dranovex.Mobile.Application.Core;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Parameters;
using Dranovex.Mobile.Data.Entities;
using System.Threading.Tasks;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Data.Services;
using Dranovex.Mobile.Application.Services;
using Dranovex.Mobile.Domain.Mobile;
using Dranovex.Mobile.Data.DTOs;
using Dranovex.Mobile.Application.Events.Worklist;
using Dranovex.Mobile.Domain.APIs;
using MvvmCross;
using Dranovex.Mobile.Application.Services.Authorization;
using Dranovex.Mobile.Data.Infrastructure;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Application.Services.Connectivity;
using Dranovex.Mobile.Application.Services.DatabaseCommands;
using Dranovex.Mobile.Application.Services.Firebase;
using Dranovex.Mobile.Application.Services.Notification;
using Dranovex.Mobile.Application.Services.Sound;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Utilities;
using Dranovex.Mobile.CustomExceptions;
using Dranovex.Mobile.Data.Repositories;
using MvvmCross.Exceptions;

namespace Dranovex.Mobile.Application.ViewModels.Worklist 
{
    public partial class WorklistAnimalsViewModel : BaseViewModel<WorklistPenViewModel>
    {
        public async Task OnSearchSynchronousBarcodeScanAsync(WorklistAnimalViewModel animal)
        {
            //Synchornous barcode scan
            if (animal == null)
            {
                if (SelectedAnimal != null)
                {
                    SelectedAnimal.IsSelected = false;
                    SelectedAnimal = null;
                    // -1 is the "nothing selected" value that the toggle check and the deselect
                    // step below compare against.
                    _selectedCowNumber = -1;
                }
            }
            else
            {
                if (SearchMode)
                {
                    try
                    {
                        // With no CurrentList all three flags become false. Failures here are
                        // logged rather than thrown, so the scan still goes on.
                        animal.IsVetListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.VetCheck);
                        animal.IsHospitalListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.Hospital);
                        animal.IsEventListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.Event);
                    }
                    catch (Exception e)
                    {
                        NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                    }
                    // Any Status value gives 1 and no Status gives 0. A queue animal is forced to
                    // 0 whatever its Status.
                    ActiveList = animal.Status.HasValue ? 1 : 0;
                    if (animal.IsQueueAnimal)
                        ActiveList = 0;
                    // Awaited, so the pen check below runs after the rebuild and uses the animal
                    // it swaps in.
                    await Task.Run(
                        async () =>
                        {
                            // A local copy of the previous selection, so the recheck update and
                            // the save all act on one instance.
                            var selectedAnimal = SelectedAnimal;
                            if (selectedAnimal != null)
                            {
                                // CheckedWorklistType is chosen only on the first recheck. It is
                                // the first scannable list of type VetCheck, Hospital or Event, or
                                // null if there is none.
                                if (selectedAnimal.IsRecheckedAnimal == false)
                                {
                                    selectedAnimal.CheckedWorklistType = selectedAnimal.ScannableWorklists.FirstOrDefault(list => list.ListType == WorklistType.VetCheck || list.ListType == WorklistType.Hospital || list.ListType == WorklistType.Event);
                                }
                                // Only an animal with a Status is marked rechecked, but the
                                // recheck state is persisted either way.
                                if (selectedAnimal.Status != null)
                                 selectedAnimal.IsRecheckedAnimal = true;
                                await _worklistService.UpdateRecheckedStatus(selectedAnimal);       
                            }
                            // The collection is rebuilt after the save, so the new items reflect
                            // the updated recheck state.
                            Animals = new ObservableCollection<WorklistAnimalItemViewModel>(this.TransFormAnimalsDataIntoAnimals(_tempAnimalsData,true));

                            try
                            {
                                animal.IsVetListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.VetCheck);
                                animal.IsHospitalListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.Hospital);
                                animal.IsEventListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.Event);
                            }
                            catch (Exception e)
                            {
                                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                           }
                             // The rest of the method works on the rebuilt item with the same cow
                             // number. If no rebuilt item matches, it keeps the scanned instance.
                             animal = Animals.FirstOrDefault(x => x.CowNumber == animal.CowNumber) ?? animal;
                             NotificationHelper.PlayOnDeviceNotificationSound();
                        }
                    );
                    // A nonzero WorklistId means the animal is on a worklist, so it gets the pen
                    // check.
                    if (animal.WorklistId != 0)
                    {
                        // The aggregate AllPensTodoLists entry is skipped, so this finds the first
                        // real pen whose animals include this cow number, or null.
                        var animalsInOtherPen = this._pensWorklist.Where(p => !(p is AllPensTodoLists)).FirstOrDefault(p => p.Animals.Any(a => a.CowNumber == animal.CowNumber));
                        this.SaveHistory(animal);
                        var dairyCow = await _batchEntryService.GetPenCorrectionCowAsync(animal.WorklistCow.DairyCowId);
                        // A pen-correction record wins when one exists. For example, with the
                        // current pen 4 and a record saying 7, the animal is in the wrong pen.
                        // With no record and the cow in no other pen, the null pen number also
                        // differs from 4. The check applies only with write access and outside
                        // all-pen mode.
                        if (((dairyCow == null && animalsInOtherPen?.PenNumber != WorklistPen.PenNumber) || (dairyCow != null && dairyCow?.PenNumber != WorklistPen.PenNumber)) && HasWriteAccess && !NavigationService.AllPenMode)
                        {
                            animal.IsSelected = true;
                            _selectedCowNumber = animal.CowNumber;
                            SelectedAnimal = animal;
                            DairyCowId = animal.WorklistCow.DairyCowId;
                            SelectedAnimal.IdentificationType = IdentificationType.Electronic;
                            // On this path the animal stays selected, and the needed and done
                            // sounds of the shared step are not played.
                            _soundHelper.PlayWrongPenSound();

                            NavigationService.FirebaseTracker.AddLog($"{nameof(WorklistAnimalsViewModel)} - Selected Animal - CowNumber: {animal?.CowNumber} - WorklistId: {animal?.WorklistId} - PenNumber: {animal?.WorklistCow?.PenNumber}",
                                                                     PriorityLevel.Trace,
                                                                     Tags.Trace);

                            // log user for pen correction
                            if (WorklistPen.PenCorrection != PenCorrectionOption.MoveNone)
                                _ = Task.Run(() => NavigationService.RecordMobileLog(
                                    $"{WorklistPen.PenCorrection} Animal: {animal.WorklistCow.CowNumber} Pen: {animal.WorklistCow.PenNumber}"));

                            // Returning here skips both the not-found branch and the shared
                            // selection step.
                            return;
                        }
                    }
                    // Where the animal is missing
                    if (animal.WorklistId == 0)
                    {
                        if (SelectedAnimal != null)
                        {
                            SelectedAnimal.IsSelected = false;
                        }
                        SelectedAnimal = null;
                        _notificationHelper.DismissToastNotification();
                        // The herd lookup uses Index.DairyCowId. If no cow is found, execution
                        // falls through to the shared selection step.
                        var carePkgCow = _herdService.GetCow(animal.Index.DairyCowId);
                        if (carePkgCow != null)
                        {
                            // The pen number is compared as text because CurrentPenNumber is a
                            // string.
                            var samePen = (animal.WorklistCow.PenNumber.ToString() == CurrentPenNumber);
                            // Awaited, like the earlier Task.Run, so the list is rebuilt before
                            // the buzz and the not-found event.
                            await Task.Run(async () =>
                            {
                                if (animal != null)
                                {
                                    // Only an animal present in _tempAnimalsData and not in the
                                    // queue has its recheck state updated and saved.
                                    var tempAnimal = _tempAnimalsData.FirstOrDefault(x => x.CowNumber == animal.CowNumber);
                                    if (tempAnimal != null && !tempAnimal.IsQueueAnimal)
                                    {
                                        if (animal.IsRecheckedAnimal == false)
                                        {
                                            animal.CheckedWorklistType = animal.ScannableWorklists.FirstOrDefault(list => list.ListType == WorklistType.VetCheck || list.ListType == WorklistType.Hospital || list.ListType == WorklistType.Event
                                            );
                                        }
                                        if (animal.Status != null)
                                            animal.IsRecheckedAnimal = true;
                                        await _worklistService.UpdateRecheckedStatus(animal);
                                    }
                                }


                                // The collection rebuild is handed to the main thread through
                                // InvokeOnMainThread.
                                InvokeOnMainThread(() =>
                                {
                                    Animals = new ObservableCollection<WorklistAnimalItemViewModel>(this.TransFormAnimalsDataIntoAnimals(_tempAnimalsData,true));
                                });
                                try
                                {
                                    animal.IsVetListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.VetCheck);
                                    animal.IsHospitalListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.Hospital);
                                    animal.IsEventListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.Event);
                                }
                                catch (Exception e)
                                {
                                    NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                                }

                                // The swap, sound and history save share one try, so a failure in
                                // any of them is logged without ending the scan.
                                try
                                {
                                    animal = Animals.FirstOrDefault(x => x.CowNumber == animal.CowNumber) ?? animal;
                                    NotificationHelper.PlayOnDeviceNotificationSound();
                                    this.SaveHistory(animal);
                                }
                                catch (Exception e)
                                {
                                    NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                                }
                            });
                            // The buzz and the not-found event fire when pen correction is off,
                            // when the cow belongs to this pen, or in all-pen mode. For example,
                            // with correction on and the cow in another pen, neither fires.
                            if (WorklistPen.PenCorrection == PenCorrectionOption.MoveNone || samePen || NavigationService.AllPenMode)
                            {
                                _soundHelper.PlayBuzzSound();
                                ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                            }
                            // Returns whether or not the buzz fired, so this animal is never
                            // selected.
                            return;
                        }
                    }
                }
                try
                {
                    animal.IsVetListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.VetCheck);
                    animal.IsHospitalListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.Hospital);
                    animal.IsEventListAnimal = (NavigationService.CurrentList?.ListType == WorklistType.Event);
                }
                catch (Exception e)
                {
                    NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                }
           
                // Outside search mode, scanning the already selected cow again toggles it off. In
                // search mode, the same cow is selected again.
                if (_selectedCowNumber == animal.CowNumber && SelectedAnimal != null && !SearchMode) // unselect previously selected animal
                {
                    UnSelectItem();
                    _selectedCowNumber = -1;
                    return;
                }
                ScannedAnimal = null;
                animal.IsSelected = true;
                // The previous item is deselected only when a real selection exists, which the -1
                // check guards.
                if (SelectedAnimal != null && _selectedCowNumber != -1)
                    SelectedAnimal.IsSelected = false;
                _selectedCowNumber = animal.CowNumber;
                SelectedAnimal = animal;
                SelectedAnimal.IsSelected = true;
                SelectedAnimal.IsSelected = true;
                // DairyCowId follows the selected animal, and IdentificationType marks the
                // selection as coming from an electronic scan.
                DairyCowId = animal.WorklistCow.DairyCowId;
                SelectedAnimal.IdentificationType = IdentificationType.Electronic;
                if (SelectedAnimal != null && SelectedAnimal.IsSelected)
                {
                    // The needed sound plays for an animal with no status or a Missed status,
                    // unless it is a hospital-list animal.
                    if ((SelectedAnimal.Status == null || SelectedAnimal.Status == ChangeStatus.Missed) && !SelectedAnimal.IsHospitalListAnimal) PlayNeededCowSound();
                    // A null Status makes the lifted >= comparison false. So the done sound plays
                    // only for a set, non-Missed status on an animal that is not on a hospital
                    // list.
                    if (SelectedAnimal?.Status >= 0 && SelectedAnimal.Status.Value != ChangeStatus.Missed && !SelectedAnimal.IsHospitalListAnimal) _soundHelper.PlayDoneCowSound();
                }
            }
        }
    }
}
