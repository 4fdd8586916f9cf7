/*
 * Puts the selected animal back into a list chosen by its change status: Queued goes to the end of
 * the queue, no status goes to the front of the to-do list, and any other status goes to the end
 * of the done list. Each branch updates the backing collection, copies it into the bound
 * collection, raises a property change and may play a sound. With nothing selected it buzzes and
 * raises ScannedAnimalNotFound.
 */
using System;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public partial class WorklistAnimalsViewModel : BaseViewModel<WorklistPenViewModel>
    {
        /// <summary>
        /// Being async void, no caller can observe a failure, so the catch below reports exceptions
        /// instead.
        /// </summary>
        private async void ReturnSelectedAnimalToList()
        {
            try
            {
                // This is reset whichever list the animal lands in, and skipped when nothing is
                // selected.
                if (SelectedAnimal != null)
                    SelectedAnimal.ShowAddAnimalsLabels = false;

                // With no selection, each test compares null to a value and yields false, and so
                // does the else-if, so a null SelectedAnimal ends in the buzz branch.
                if (SelectedAnimal?.Status.HasValue == false || SelectedAnimal?.Status == ChangeStatus.Queued)
                {
                    if (SelectedAnimal?.Status == ChangeStatus.Queued)
                    {
                        _queueAnimals?.AddLast(SelectedAnimal);
                        QueuedAnimals?.ReplaceWith(_queueAnimals);
                        await RaisePropertyChanged(nameof(QueuedAnimals));
                    }
                    else
                    {
                        // Index 0 puts the returned animal at the top of the to-do list, ahead of
                        // the others.
                        _toDoAnimals?.Insert(0, SelectedAnimal);
                        ToDoAnimals?.ReplaceWith(_toDoAnimals);
                        await RaisePropertyChanged(nameof(ToDoAnimals));
                    }

                    PlayNeededCowSound();
                }
                else if (SelectedAnimal?.Status.HasValue == true && SelectedAnimal?.Status != ChangeStatus.Queued)
                {
                    // This branch is reached for any set status other than Queued, since Queued is
                    // taken by the first branch.
                    _doneAnimals.AddLast(SelectedAnimal);
                    DoneAnimals.ReplaceWith(_doneAnimals);
                    await RaisePropertyChanged(nameof(DoneAnimals));

                    if (SelectedAnimal?.IsHospitalListAnimal == false)
                        _soundHelper?.PlayDoneCowSound();
                }
                else
                {
                    // This branch is only reached when SelectedAnimal is null.
                    _soundHelper?.PlayBuzzSound();
                    ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception exception)
            {
                // Each error is passed both to the diagnostics helper and to the Firebase tracker,
                // together with the navigation exception info.
                DiagnosticsHelper.Instance?.ProcessException(exception);
                NavigationService?.FirebaseTracker.LogException(exception, NavigationService?.GetExceptionInfo());
            }
        }

        private async void ReturnSelectedAnimalToListWithHospitalCheck()
        {
            try
            {
                if (SelectedAnimal != null)
                    SelectedAnimal.ShowAddAnimalsLabels = false;

                if (SelectedAnimal?.Status.HasValue == false || SelectedAnimal?.Status == ChangeStatus.Queued)
                {
                    if (SelectedAnimal?.Status == ChangeStatus.Queued)
                    {
                        _queueAnimals?.AddLast(SelectedAnimal);
                        QueuedAnimals?.ReplaceWith(_queueAnimals);
                        await RaisePropertyChanged(nameof(QueuedAnimals));
                    }
                    else
                    {
                        _toDoAnimals?.Insert(0, SelectedAnimal);
                        ToDoAnimals?.ReplaceWith(_toDoAnimals);
                        await RaisePropertyChanged(nameof(ToDoAnimals));
                    }

                    // Unlike ReturnSelectedAnimalToList, the needed sound plays only when
                    // IsHospitalListAnimal is false.
                    if (SelectedAnimal?.IsHospitalListAnimal == false)
                        PlayNeededCowSound();
                }
                else if (SelectedAnimal?.Status.HasValue == true || SelectedAnimal?.Status == ChangeStatus.Queued)
                {
                    // The Queued half of the else-if cannot match here because the first branch
                    // already took Queued, so this runs for any set non-Queued status.
                    _doneAnimals.AddLast(SelectedAnimal);
                    DoneAnimals.ReplaceWith(_doneAnimals);
                    await RaisePropertyChanged(nameof(DoneAnimals));

                    if (SelectedAnimal?.IsHospitalListAnimal == false)
                        _soundHelper?.PlayDoneCowSound();
                }
                else
                {
                    _soundHelper?.PlayBuzzSound();
                    ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception exception)
            {
                DiagnosticsHelper.Instance?.ProcessException(exception);
                NavigationService?.FirebaseTracker.LogException(exception, NavigationService?.GetExceptionInfo());
            }
        }
    }
}
