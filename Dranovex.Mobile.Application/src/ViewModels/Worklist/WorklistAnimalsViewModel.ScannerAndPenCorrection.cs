/*
 * Handles scanner connection changes, pen correction for animals scanned outside the pen being
 * worked, adding a searched animal to the current worklist, undoing a done action, and switching
 * between grid and list layouts for each worklist type. A scanner status change updates the switch
 * state, then reconnects or cancels, shows a notification and plays a sound. An added animal goes
 * into the matching pen view model, the to-do collections, the worklist's cow list and local
 * storage. Several of these writes run on background tasks that read shared fields such as
 * SelectedAnimal only when they run. The pen's correction option decides whether a batch entry is
 * queued or the animal is marked done while it stays in its other pen.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Settings;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;
using ChangeStatus = Dranovex.Mobile.Data.Entities.ChangeStatus;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;
using IdentificationType = Dranovex.Mobile.Data.Entities.IdentificationType;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public partial class WorklistAnimalsViewModel : BaseViewModel<WorklistPenViewModel>
    {
        /// <summary>
        /// SwitchChecked is set first so the switch always matches the helper's connection state.
        /// When ToggleEnabled is set, the method stops there and skips the reconnect or cancel, the
        /// notification and the sound.
        /// </summary>
        private void OnScannerStatusChanged()
        {
            SwitchChecked = _bluetoothHelper.IsConnected;
            if (_bluetoothHelper.ToggleEnabled) return;

            // When connected, reconnects to the device the helper reports as connected; otherwise
            // calls Cancel on the helper.
            if (_bluetoothHelper.IsConnected)
                _bluetoothHelper.Connect(_bluetoothHelper.ConnectedDevice);
            else
                _bluetoothHelper.Cancel();

            ShowScannerNotification();
            PlayScannerSound();
        }

        /// <summary>
        /// Shows an informational dialog with only a secondary OK action and returns true only when
        /// the user picks that action.
        /// </summary>
        private async Task<bool> ShowScannerOffDialog()
        {
            _modalDisplayed = true; 
            var dialogParameters = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Rfid_Scanner_Off,
                Description = LocalizedResources.Rfid_Scanner_Off_Message,
                PrimaryActionText = string.Empty,
                SecondaryActionText = LocalizedResources.Misc_Ok
            };
            _modalDisplayed = false;

            return await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters) == MorpheusDialogViewModel.UserAction.SecondaryAction;

        }

        /// <summary>
        /// Warns only when some queued animal's worklist cow is in a pen other than the current one
        /// and all-pen mode is off; otherwise it returns false without showing a dialog. It returns
        /// true when the primary button, labelled Cancel, is chosen; the preferred secondary
        /// action, Yes Leave, yields false.
        /// </summary>
        private async Task<bool> ShowQueuedItemWarning()
        {
            // For example, with the current pen 5 and queued animals in pens 5 and 7,
            // FirstOrDefault finds the pen-7 animal, so the dialog shows unless AllPenMode is
            // true.
            if (_queueAnimals.FirstOrDefault(a => a.WorklistCow.PenNumber != WorklistPen.PenNumber) == null || AllPenMode)
                return false;
            _modalDisplayed = true;
            var dialogParameters = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Misc_Warning,
                Description = LocalizedResources.Vetlist_Warning_Lose_Queued_Animals,
                PrimaryActionText = LocalizedResources.Misc_Cancel,
                SecondaryActionText = LocalizedResources.Misc_Yes_Leave,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
            };
            _modalDisplayed = false;
            var dialogAction = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters);

            return dialogAction == MorpheusDialogViewModel.UserAction.PrimaryAction;
        }

        /// <summary>
        /// The two checks are complementary, so exactly one sound plays unless IsConnected changes
        /// between them.
        /// </summary>
        private void PlayScannerSound()
        {
            if (_bluetoothHelper.IsConnected) _soundHelper.PlayScannerOn();

            if (!_bluetoothHelper.IsConnected) _soundHelper.PlayScannerOff();
        }

        /// <summary>
        /// Same pattern as the sound: the on or off notification follows IsConnected as read at
        /// each check.
        /// </summary>
        private void ShowScannerNotification()
        {
            if (_bluetoothHelper.IsConnected) _notificationHelper.ShowScannerOnNotification();

            if (!_bluetoothHelper.IsConnected) _notificationHelper.ShowScannerOffNotification();
        }

        /// <summary>
        /// The wrong-pen sound plays before the fetch, so the user hears it even when the fetch
        /// yields nothing. The herd cow is loaded through RunSafe, and a null result ends the flow
        /// without a dialog. Its pen number is then overwritten with the worklist cow's pen before
        /// the correction dialog is shown.
        /// </summary>
        private async Task PenCorrectionValidation(WorklistCow cow)
        {
            if (cow == null) return;
            _soundHelper.PlayWrongPenSound();
            var penChangeCow = await RunSafe(() => _herdService.FetchCowAsync(_dairyId, cow.DairyCowId));
            if (penChangeCow == null) return;
            // The cast to ushort requires the worklist pen number to fit in 0–65535.
            penChangeCow.Pen.PenNumber = (ushort)cow.PenNumber;

            await ShowPenCorrectionDialog(penChangeCow);
        }
        /// <summary>
        /// Decides what a scan does once it is known whether the animal is in the pen being worked.
        /// In the current pen, an animal with a status gets only the done sound, and one without a
        /// status gets the needed sound and is marked through MarkAnimalAction. In another pen,
        /// MoveNone calls MarkDoneKeepInOtherPen, and any other option goes through
        /// PenCorrectionValidation.
        /// </summary>
        private async Task PenCorrectionActionWorklist(WorklistCow cow, bool isAnimalInCurrentPen)
        {
            if (isAnimalInCurrentPen)
            {
                if (ScannedAnimal.Status != null)
                {
                    _soundHelper.PlayDoneCowSound();
                }
                else
                {
                    PlayNeededCowSound();
                    await MarkAnimalAction();
                }
            }
            else
            {
                if (WorklistPen.PenCorrection == PenCorrectionOption.MoveNone)
                {
                    await MarkDoneKeepInOtherPen();
                    PlayNeededCowSound();
                }
                else
                {
                    await PenCorrectionValidation(cow);
                }
            }
        }

        /// <summary>
        /// The undo is logged at trace level before the confirmation, so the attempt is recorded
        /// even if the user declines. After a confirmed undo, HasAddedEvents and ShowEventList are
        /// re-raised so bindings re-read them, and UndoItemEvent notifies the view.
        /// </summary>
        private async Task UndoCommandExecuteAsync()
        {
            NavigationService.FirebaseTracker.AddLog($"{nameof(WorklistAnimalsViewModel)} - Undo herdchange - CowNumber: {SelectedAnimal?.CowNumber}", PriorityLevel.Trace, Tags.Trace);
            if (await UndoDoneAction.AskForConfirmation(SelectedAnimal))
            {
                await UndoDoneAction.Execute(SelectedAnimal);
                RaisePropertyChanged(nameof(HasAddedEvents));
                RaisePropertyChanged(nameof(ShowEventList));
                UndoItemEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds AnimalToAdd to the current worklist and selects it. DisableActions stays true for
        /// the whole method and is reset in finally, also after an exception; a null AnimalToAdd
        /// changes nothing except clearing it. Any exception raises UnSelectItemEvent and
        /// HideNotFound and is passed to the diagnostics helper rather than rethrown.
        /// </summary>
        private void AddAnimalCommandExecute()
        {
            try
            {
                if (!DisableActions) { DisableActions = true; }
                if (AnimalToAdd != null)
                {
                    AnimalToAdd.SearchBy = string.Empty;
                    AnimalToAdd.AddAnimalToList = true;
                    AnimalToAdd.IsEventListAnimal = NavigationService.CurrentList?.ListType == WorklistType.Event;
                    AnimalToAdd.IsVetListAnimal = NavigationService.CurrentList?.ListType == WorklistType.Veterinary;
                    AnimalToAdd.IsHospitalListAnimal = NavigationService.CurrentList?.ListType == WorklistType.Hospital;
                    AnimalToAdd.WorklistCow.WorklistId = NavigationService.CurrentList.Id;
                    AnimalToAdd.WorklistId = NavigationService.CurrentList.Id;
                    // The pen number is captured as a value before anything changes, so later
                    // steps, including the background tasks, use the pen the animal was found in
                    // even after WorklistCow.PenNumber is overwritten below.
                    var penNumber = AnimalToAdd.WorklistCow.PenNumber;
                    var cow = AnimalToAdd.WorklistCow;
                    // The previous animal is deselected before being replaced, so only one item
                    // shows as selected.
                    if (SelectedAnimal != null)
                        SelectedAnimal.IsSelected = false;
                    SelectedAnimal = AnimalToAdd;
                    SelectedAnimal.DisplayCowNumber = AnimalToAdd.DisplayIdenfityNumber;
                    SelectedAnimal.DisplayIdenfityNumber = AnimalToAdd.DisplayIdenfityNumber;
                    // Add-animal labels show only when the user has write access and search mode
                    // is on.
                    SelectedAnimal.ShowAddAnimalsLabels = HasWriteAccess && SearchMode;
                    SelectedAnimal.SelectedIdentifier = GetCurrentIdentifierSelected?.Name;
                    var worklist = NavigationService.CurrentList as WorklistViewModel;
                    // In Move mode, two batch entries are queued on background tasks that are not
                    // awaited: the stored PenCorrectionCow and an entry for the added animal. The
                    // animal's pen is then set to CurrentPenNumber; int.Parse throws on a
                    // non-numeric value, and the catch block below handles that.
                    if (WorklistPen.PenCorrection == PenCorrectionOption.Move)
                    {
                        Task.Run(async () => { await _batchEntryService.QueuePenCorrectionAsync(PenCorrectionCow); });

                        if (SelectedAnimal != null)
                        {
                            SelectedAnimal.WorklistCow.PenNumber = int.Parse(CurrentPenNumber);
                            // For example, if the animal was found in pen 7 and the current pen is
                            // 5, the entry type is PenCorrection; if both are 5, it is
                            // DairyCowModification. CorrectedPenNumber receives the found pen,
                            // penNumber.
                            var correctedPenNumber = SelectedAnimal.WorklistCow.PenNumber;

                            // The batch entry is built when the task runs, not when it is queued.
                            // SelectedAnimal may be replaced by then. The entry type compares the
                            // pen the animal was found in with the current pen captured above.
                            Task.Run(async () =>
                            {
                                await _batchEntryService.QueuePenCorrectionAsync(new DairyCowPenCorrectionBatchEntry
                                {
                                    CurrentDairyCowId = (int)cow.DairyCowId,
                                    CurrentPenNumber = SelectedAnimal.WorklistCow.PenNumber,
                                    CurrentWorklistTypeId = (int)NavigationService.CurrentList.ListType,
                                    DairyCowBatchEntryTypeId = (int)(penNumber == correctedPenNumber
                                        ? (int)BatchEntryType.DairyCowModification
                                        : (int)BatchEntryType.PenCorrection),
                                    DairyId = _dairyId,
                                    UserId = NavigationService.CurrentUser.User.Id,
                                    TimeStamp = DateTimeOffset.Now,
                                    CorrectedPenNumber = penNumber,
                                    CurrentWorklistCowStatus = SelectedAnimal.Status,
                                    EventCode = (int?)SelectedAnimal.EventCode
                                });
                            });
                        }

                        // Bindings are notified and AddedAnimal is raised as soon as the Move path
                        // is done; the common tail below raises them again.
                        RaisePropertyChanged(nameof(SelectedAnimal));
                        RaisePropertyChanged(nameof(ToDoAnimals));
                        RaisePropertyChanged(nameof(AnimalToAdd));
                        AddedAnimal?.Invoke(this, EventArgs.Empty);
                    }

                    // This branch runs for None, MoveNone or all-pen mode, so in all-pen mode with
                    // Move both branches run. Only an animal without a status is placed in a pen
                    // and in the to-do lists.
                    if ((WorklistPen.PenCorrection == PenCorrectionOption.None ||
                            WorklistPen.PenCorrection == PenCorrectionOption.MoveNone) || NavigationService.AllPenMode)
                    {
                        if (SelectedAnimal != null && SelectedAnimal.Status == null)
                        {
                            // Looks up the pen view model for the pen the animal was found in.
                            // When none exists, a new one is appended and the collection is
                            // replaced with a copy sorted by pen number; for example, pens 2 and 9
                            // plus a new 5 become 2, 5, 9. _pensWorklist is then rebuilt from that
                            // copy.
                            var toDo = NavigationService.CurrentList.Pens.FirstOrDefault(x =>
                                (x as WorklistPenViewModel)?.PenNumber == penNumber );
                            if (toDo == null)
                            {
                                toDo = new WorklistPenViewModel(NavigationService, _worklistService, _batchEntryService, _herdService, _dairyService)
                                {
                                    WorklistId = cow.WorklistId, 
                                    PenNumber = cow.PenNumber, 
                                    WorklistTitle = NavigationService.CurrentList.Worklist.ListName
                                };
                                NavigationService.CurrentList.Pens.Add(toDo);
                                NavigationService.CurrentList.Pens.ReplaceWith(new MvxObservableCollection<WorklistPenViewModel>(NavigationService.CurrentList.Pens.Select(x => x as WorklistPenViewModel).ToList().OrderBy(p => p.PenNumber)));
                                _pensWorklist = NavigationService.CurrentList.Pens.Select(x => x as WorklistPenViewModel).ToList();
                            }

                            (toDo as WorklistPenViewModel).Animals.Add(SelectedAnimal);
                            // A non-numeric CurrentPenNumber leaves penNumberTypeInt at 0, so
                            // sameLocation then holds only for an animal in pen 0 or in all-pen
                            // mode.
                            int.TryParse(CurrentPenNumber, out int penNumberTypeInt);
                            var sameLocation = SelectedAnimal.WorklistCow.PenNumber == penNumberTypeInt || NavigationService.AllPenMode;
                            switch (NavigationService.CurrentList.ListType)
                            {
                                case WorklistType.Event:
                                case WorklistType.Hospital:
                                case WorklistType.Veterinary:
                                    if (sameLocation)
                                    {
                                        // _toDoAnimals is the backing list, and ReplaceWith
                                        // refreshes the bound collection from it in one step.
                                        _toDoAnimals.Insert(0, SelectedAnimal);
                                        ToDoAnimals.ReplaceWith(_toDoAnimals);
                                    }

                                    break;
                                case WorklistType.Todo:
                                default:
                                    if (sameLocation)
                                    {
                                        if (SelectedAnimal.IdentificationType == IdentificationType.NFC)
                                        {
                                            Task.Run(async () => { await MarkAnimalAction(); });
                                            RaisePropertyChanged(nameof(DoneAnimals));
                                        }
                                        else
                                        {
                                            // Here both the backing list and the bound collection
                                            // get the insert, instead of a full replace.
                                            _toDoAnimals.Insert(0, SelectedAnimal);
                                            ToDoAnimals.Insert(0, SelectedAnimal);
                                        }
                                    }
                                    else
                                    {
                                        if (SelectedAnimal.IdentificationType == IdentificationType.NFC)
                                            Task.Run(async () => { await MarkDoneKeepInOtherPen(); });
                                    }

                                    break;
                            }
                            // Hospital-list animals are added without the needed sound.
                            if (!SelectedAnimal.IsHospitalListAnimal)
                                PlayNeededCowSound();
                            SelectedAnimal.IsSelected = true;

                            AddedAnimal?.Invoke(this, EventArgs.Empty);
                            RaisePropertyChanged(nameof(SelectedAnimal));
                            RaisePropertyChanged(nameof(ToDoAnimals));
                        }
                    }

                    // This tail runs for every non-null AnimalToAdd, whatever the correction
                    // option or status. Storage is written on a background task that reads
                    // SelectedAnimal when it runs, while the in-memory worklist is updated at
                    // once.
                    Task.Run(async () =>
                    {
                        await _worklistService.InsertWorklistCowAsync(SelectedAnimal.WorklistCow, _dairyId,
                            NavigationService.CurrentList.Id);
                    });
                    NavigationService.CurrentList.Worklist.DairyCows.Add(SelectedAnimal.WorklistCow);

                    // worklist is CurrentList cast with as; the added animal joins the search
                    // source, and the add button is hidden.
                    worklist.Animals.Add(SelectedAnimal);
                    _searchSource = worklist.Animals;
                    _showAddAnimalButton = false;

                    RaisePropertyChanged(nameof(ShowAddAnimalButton));
                    RaisePropertyChanged(nameof(SelectedAnimal));
                    RaisePropertyChanged(nameof(ToDoAnimals));

                    AddedAnimal?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                UnSelectItemEvent?.Invoke(this, EventArgs.Empty);
                HideNotFound?.Invoke(this, EventArgs.Empty);
                AppCenter.DiagnosticsHelper.Instance?.ProcessException(ex);
            }
            finally
            {
                DisableActions = false;
            }
        }

        /// <summary>
        /// Only the WorklistFlow event resumes the worklist: the selection is cleared and the
        /// stored electronic ID is fed back in as if it had just been scanned. The
        /// OnScanReceivedAsync call is not awaited, so this handler returns before the scan is
        /// processed.
        /// </summary>
        private void RunFlowAfterTagAssignment(object sender, TagAssignationEvent e)
        {
            if (e == TagAssignationEvent.WorklistFlow)
            {
                if (SelectedAnimal != null)
                    SelectedAnimal.IsSelected = false;
                SelectedAnimal = null;
                OnScanReceivedAsync(null, NavigationService.ElectronicId);
            }
        }

        /// <summary>
        /// Returns an empty string for id 0, and also when no source farm matches or the match has
        /// no name; when it returns, the result is never null.
        /// </summary>
        private string GetSourceFarmName(ulong sourceFarmId)
        {
            return sourceFarmId == 0
                ? string.Empty
                : NavigationService.CurrentDairy.SourceFarms.FirstOrDefault(sf => sf.Id == sourceFarmId)?.SourceFarmName ?? string.Empty;
        }

        /// <summary>
        /// Stores the grid choice only for the current list type, so each type keeps its own
        /// layout, and any other type leaves every option unchanged. ToggleGridView then recomputes
        /// both buttons before the view is told to switch.
        /// </summary>
        private async Task GoToGridViewCommandExecuteAsync()
        {
            switch (NavigationService.CurrentList.ListType)
            {
                case WorklistType.Todo:
                    CurrentTodoListViewOption = ListViewOptions.GridView;
                    break;
                case WorklistType.Hospital:
                    CurrentHospitalListViewOption = ListViewOptions.GridView;
                    break;
                case WorklistType.Event:
                    CurrentEventListViewOption = ListViewOptions.GridView;
                    break;
                case WorklistType.Veterinary:
                    CurrentVetlListViewOption = ListViewOptions.GridView;
                    break;
            }
            ToggleGridView();
            GoToGridViewEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Counterpart of the grid command: stores the list layout for the current type, recomputes
        /// the buttons, then raises GoToListViewEvent.
        /// </summary>
        private async Task GoToListViewCommandExecuteAsync()
        {
            switch (NavigationService.CurrentList.ListType)
            {
                case WorklistType.Todo:
                    CurrentTodoListViewOption = ListViewOptions.ListView;
                    break;
                case WorklistType.Hospital:
                    CurrentHospitalListViewOption = ListViewOptions.ListView;
                    break;
                case WorklistType.Event:
                    CurrentEventListViewOption = ListViewOptions.ListView;
                    break;
                case WorklistType.Veterinary:
                    CurrentVetlListViewOption = ListViewOptions.ListView;
                    break;
            }
            ToggleGridView();
            GoToListViewEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows at most one of the two buttons: the grid button in list view and the list button
        /// in grid view, and neither when ShowListToGridIcon is false. For any other list type,
        /// both keep their previous values but are still re-raised.
        /// </summary>
        private void ToggleGridView()
        {
            switch (NavigationService.CurrentList.ListType)
            {
                case WorklistType.Todo:
                    ShowGridButton = ShowListToGridIcon && CurrentTodoListViewOption == ListViewOptions.ListView;
                    ShowListButton = ShowListToGridIcon && CurrentTodoListViewOption == ListViewOptions.GridView;
                    break;
                case WorklistType.Hospital:
                    ShowGridButton = ShowListToGridIcon && CurrentHospitalListViewOption == ListViewOptions.ListView;
                    ShowListButton = ShowListToGridIcon && CurrentHospitalListViewOption == ListViewOptions.GridView;
                    break;
                case WorklistType.Event:
                    ShowGridButton = ShowListToGridIcon && CurrentEventListViewOption == ListViewOptions.ListView;
                    ShowListButton = ShowListToGridIcon && CurrentEventListViewOption == ListViewOptions.GridView;
                    break;
                case WorklistType.Veterinary:
                    ShowGridButton = ShowListToGridIcon && CurrentVetlListViewOption == ListViewOptions.ListView;
                    ShowListButton = ShowListToGridIcon && CurrentVetlListViewOption == ListViewOptions.GridView;
                    break;
            }

            RaisePropertyChanged(nameof(ShowGridButton));
            RaisePropertyChanged(nameof(ShowListButton));
        }

        /// <summary>
        /// Queues the stored PenCorrectionCow entry and awaits it, unlike the add flow, which
        /// queues without waiting.
        /// </summary>
        private async Task PenCorrectionMoveFlow()
        {
            await _batchEntryService.QueuePenCorrectionAsync(PenCorrectionCow);
        }

        /// <summary>
        /// Calls MarkDoneKeepInOtherPen without queueing any batch entry.
        /// </summary>
        private async Task PenCorrectionNoneFlow()
        {
            await MarkDoneKeepInOtherPen();
        }

        /// <summary>
        /// Passes all queued pen corrections to the batch entry service for processing.
        /// </summary>
        private async Task ProcessPenCorrectionQueueAsync()
        {
            await _batchEntryService.ProcessPenCorrectionQueueAsync();
        }

        /// <summary>
        /// Runs the worklist change queue for this dairy and user through RunSafe, passing false as
        /// the third argument.
        /// </summary>
        private async Task RetrieveWorklistAnimalsFromCacheAsync()
        {
            await RunSafe(() => _worklistService.ProcessChangeQueue(_dairyId, NavigationService.CurrentUser.User.Id, false));
        }

        /// <summary>
        /// Both predicates read SelectedAnimal.CowNumber, so SelectedAnimal must be non-null when
        /// they run; for example, with SelectedAnimal numbered 120, an animal numbered 130 passes
        /// and one numbered 120 does not.
        /// </summary>
        bool CheckHerdAddition(WorklistAnimalViewModel a) =>
            a.WorklistCow.CowNumber > SelectedAnimal.CowNumber;
        bool CheckAnimalAddition(WorklistAnimalViewModel a) =>
            a.WorklistCow.CowNumber > SelectedAnimal.CowNumber;
    }
}
