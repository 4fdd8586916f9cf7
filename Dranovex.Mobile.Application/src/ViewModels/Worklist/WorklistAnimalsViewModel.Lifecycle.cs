/*
 * Handles the worklist pen page's lifecycle, its Bluetooth scans, its pen-correction outcomes, and
 * the marking of animals as done, queued or undone. A scan detaches the scan handler, finds the
 * scanned animal among the done animals and then the to-do animals, and then does one of two
 * things. If the pen allows correction, it opens the pen-correction page. Otherwise it selects the
 * animal. ViewAppeared later applies the chosen correction option to SelectedAnimal. Marking an
 * animal builds a HerdChangeUpsert for the current list type and queues it through the worklist
 * service. The queue is processed at once only when the device is online. SelectedAnimal,
 * _scannedAnimal, PenDialogDisplayed and CurrentPenNumber are shared state that these steps read
 * and write in sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Dranovex.Api.Shared;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.Messages;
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
        #region View lifecycle handlers

        /// <summary>
        /// When the page comes back after the pen-correction page, applies the chosen PenCorrection
        /// option to SelectedAnimal; otherwise it only raises UpdateQueue and defers to the base
        /// class.
        /// </summary>
        public override void ViewAppeared()
        {
            // Check if there has been updates to the queue
            UpdateQueue?.Invoke(this, EventArgs.Empty);

            // PenDialogDisplayed is set by ShowPenCorrectionDialog, so this block runs only on the
            // first appearance after that page, and it is reset at the end of the block.
            if (PenDialogDisplayed)
            {
                if (WorklistPen.PenCorrection == PenCorrectionOption.Move)
                {
                    // Not awaited; it refreshes NavigationService.CurrentCow from the herd service
                    // in the background while the steps below continue.
                    Task.Run(() => UpdateCurrentCow());
                    // Nothing else queues the cow's move to this pen.
                    Task.Run(() => PenCorrectionMoveFlow());

                    // A null SelectedAnimal here means the scan was not resolved to an animal on
                    // this list, so the user hears the buzz and the not-found event fires.
                    if (SelectedAnimal == null)
                    {
                        _soundHelper.PlayBuzzSound();
                        ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                    }

                    if (SelectedAnimal != null)
                    {
                        // The old pen number is kept so the cow can be removed from that pen's
                        // list after it is moved; for example, a cow in pen 4 scanned while
                        // CurrentPenNumber is "7" gets pen 7 and is then removed from pen 4.
                        var originalPenNumber = SelectedAnimal.WorklistCow.PenNumber;
                        // CurrentPenNumber holds WorklistPen.PenNumber as text, set by the scan
                        // handler before the dialog opened; int.Parse throws if it is not numeric.
                        SelectedAnimal.WorklistCow.PenNumber = int.Parse(CurrentPenNumber);

                        // Runs in the background without being awaited, so ViewAppeared returns
                        // before the cow is removed from its old pen.
                        Task.Run(async () =>
                        {
                            Task.Run(() => MarkDoneKeepInOtherPen());
                            // The pen is found by its number in NavigationService.CurrentList; if
                            // the pen or the cow is not there, nothing changes.
                            RemoveAnimalFromPenList(originalPenNumber, SelectedAnimal.CowNumber);
                        });
                    }
                }

                // MarkDone and MoveNone share this handling: the animal stays on this list and
                // only its selection and sounds change.
                if (WorklistPen.PenCorrection is PenCorrectionOption.MarkDone ||
                    WorklistPen.PenCorrection is PenCorrectionOption.MoveNone)
                {
                    // A null Status means the animal has not been marked or queued yet; only such
                    // animals get selected and play their item sounds.
                    if (SelectedAnimal != null && SelectedAnimal.Status == null)
                    {
                        // Only these five list types refresh the current cow for electronically
                        // identified animals; any other list type, such as Veterinary, skips the
                        // refresh.
                        var listTypeValid = NavigationService.CurrentList.ListType switch
                        {
                            WorklistType.BreedingWorklist or WorklistType.TreatmentWorklist or WorklistType
                                .HealthWorklist or WorklistType.PregnancyWorklist or WorklistType.OpenWorklist => true,
                            _ => false
                        };

                        if (listTypeValid)
                        {
                            if (SelectedAnimal.IdentificationType == IdentificationType.Electronic)
                            {
                                Task.Run(() => UpdateCurrentCow());
                            }
                        }

                        // Hospital list animals never play the item sounds that PlayNeededCowSound
                        // collects.
                        if(!SelectedAnimal.IsHospitalListAnimal)
                            PlayNeededCowSound();

                        SelectedAnimal.IsSelected = true;
                        // Raised explicitly because IsSelected is changed on the existing object,
                        // so the SelectedAnimal reference itself does not change.
                        RaisePropertyChanged(nameof(SelectedAnimal));
                    }
                    else
                    {
                        // Reached either with no selected animal or with an animal that already
                        // has a Status.
                        if (SelectedAnimal == null)
                        {
                            _soundHelper.PlayBuzzSound();
                            ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                        }
                        else
                        {
                            // The >= check follows the declared order of ChangeStatus, so any
                            // status declared after Queued also counts; hospital-queued and
                            // hospital list animals get no done sound.
                            if (SelectedAnimal?.Status >= ChangeStatus.Queued && SelectedAnimal.Status != ChangeStatus.QueuedHospital && !SelectedAnimal.IsHospitalListAnimal)
                                _soundHelper.PlayDoneCowSound();
                        }
                    }
                }

                // Clearing the flag stops the next appearance from applying the correction again,
                // and lets ShowPenCorrectionDialog open the dialog on the next scan, since it
                // returns early while the flag is true.
                PenDialogDisplayed = false;
            }

            base.ViewAppeared();
        }

        /// <summary>
        /// Detaches the scan and tag-assignment handlers so that scans are not handled by this page
        /// while another page is on top, and clears _alreadyAppeared.
        /// </summary>
        public override void ViewDisappeared()
        {
            NavigationService.CurrentPage = null;
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            base.ViewDisappeared();

            _alreadyAppeared = false;
        }

        /// <summary>
        /// The network handler is always removed, but the scanner device-status handler is removed
        /// only when viewFinishing is true, so a destroy that does not finish the view keeps
        /// receiving device status.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Clearing CurrentList also makes RemoveAnimalFromPenList and GetWorklistChange see no
            // list afterwards.
            NavigationService.CurrentList = null;
            _networkHelper.NetworkStatusChanged -= NetworkHelperOnStatusChanged;
            if (viewFinishing) _bluetoothHelper.DeviceStatusChanged -= OnDeviceStatusChanged;

            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Adapts the Bluetooth device-status event to OnScannerStatusChanged, ignoring the event
        /// arguments.
        /// </summary>
        private void OnDeviceStatusChanged(object sender, Helpers.BluetoothEventArgs e)
        {
            OnScannerStatusChanged();
        }

        #endregion

        /// <summary>
        /// Bound to the RFID switch; ToggleRfidCommandExecuteAsync compares it with the scanner's
        /// connection state to decide whether to connect or disconnect.
        /// </summary>
        public bool SwitchChecked
        {
            get => _switchChecked;
            set
            {
                _switchChecked = value;
                RaisePropertyChanged("SwitchChecked");
            }
        }

        /// <summary>
        /// async void, so callers cannot await it and it returns at its first await. An animal
        /// without a Status is added to the to-do list. Every selected animal is then marked done
        /// through MarkDoneKeepInOtherPen, with the add-animal labels hidden.
        /// </summary>
        public async void PenCorrectionlistMoveAction()
        {
            if (SelectedAnimal != null)
            {
                SelectedAnimal.ShowAddAnimalsLabels = false;

                if (SelectedAnimal.Status == null)
                {
                    _toDoAnimals.Add(SelectedAnimal);
                    ToDoAnimals.ReplaceWith(GetToDoAnimals());
                }

                await RaisePropertyChanged(nameof(ToDoAnimals));

                // MarkDoneKeepInOtherPen sets the status to Done online or SyncError offline, then
                // queues a change for the current list type.
                await MarkDoneKeepInOtherPen();
            }

            if (SelectedAnimal != null && !SelectedAnimal.IsHospitalListAnimal)
                PlayNeededCowSound();
        }

        /// <summary>
        /// Same flow as PenCorrectionlistMoveAction, except that the add-animal labels are shown
        /// and a null SelectedAnimal ends the call at once.
        /// </summary>
        public async void PenCorrectionVetlistMoveAction()
        {
            if (SelectedAnimal == null) return;

            SelectedAnimal.ShowAddAnimalsLabels = true;
            if (SelectedAnimal.Status == null)
            {
                _toDoAnimals.Add(SelectedAnimal);
                ToDoAnimals.ReplaceWith(GetToDoAnimals());
            }

            await RaisePropertyChanged(nameof(ToDoAnimals));

            await MarkDoneKeepInOtherPen();
            if (!SelectedAnimal.IsHospitalListAnimal)
                PlayNeededCowSound();
        }

        /// <summary>
        /// Requires a non-null SelectedAnimal. An unmarked electronic animal is marked done at once
        /// through MarkAnimalAction, which also closes the page. An unmarked animal with any other
        /// identification is put first on the to-do list to be marked by hand.
        /// </summary>
        public async Task PenCorrectionMarkAsDoneAction()
        {
            SelectedAnimal.ShowAddAnimalsLabels = false;

            if (SelectedAnimal.Status == null)
            {
                if (SelectedAnimal.IdentificationType == IdentificationType.Electronic)
                {
                    await MarkAnimalAction();
                }
                else
                {
                    // Inserted at index 0 so the manually identified animal appears first in the
                    // to-do list.
                    _toDoAnimals.Insert(0, SelectedAnimal);
                    ToDoAnimals.ReplaceWith(_toDoAnimals);

                    await RaisePropertyChanged(nameof(ToDoAnimals));
                    await RaisePropertyChanged(nameof(AnimalToAdd));
                }

                if(!SelectedAnimal.IsHospitalListAnimal)
                    PlayNeededCowSound();
            }
            else if (SelectedAnimal.Status != null)
            {
                // AddLast appends to the linked list, and DoneAnimals is then replaced with the
                // whole list, so the animal shows last.
                _doneAnimals.AddLast(SelectedAnimal);
                DoneAnimals.ReplaceWith(_doneAnimals);

                _soundHelper.PlayDoneCowSound();

                await RaisePropertyChanged(nameof(DoneAnimals));
            }
            else
            {
                _soundHelper.PlayBuzzSound();
                ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Collects the values of the selected animal's items whose definitions have PlaySound set
        /// and are not photos, lowercases them, and passes them to the sound helper. For example,
        /// item values "Heat" and "" yield ["heat"]. Returns the helper's result, or 0 after
        /// logging any exception.
        /// </summary>
        public async Task<int> PlayNeededCowSound()
        {
            try
            {
                // Each item is kept once if at least one definition with the same ItemNumber
                // qualifies, even when several definitions match.
                var itemsWithSounds = SelectedAnimal.Items.Where(i =>
                    _itemDefinitions.Any(x =>
                        i.ItemNumber == x.ItemNumber && x.PlaySound && x.ItemValueType != ItemValueType.Photo)).ToList();
                IList<string> sounds = new List<string>();

                foreach (var item in itemsWithSounds)
                {
                    // Null items, null values and empty strings add no sound.
                    var soundToLookFor = item?.Value?.ToString();
                    if(!string.IsNullOrEmpty(soundToLookFor))
                        sounds.Add(soundToLookFor.ToLower());
                }
                

                // The last argument is false for hospital list animals and true otherwise.
                return await _soundHelper.PlayNeededCowSoundAsync(_dairyId, sounds, !SelectedAnimal.IsHospitalListAnimal);
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                return 0;
            }
        }

        /// <summary>
        /// async void wrapper: exceptions from the sound helper are logged rather than thrown,
        /// since no caller can await this method.
        /// </summary>
        public async void PlayHospitalProtocolsSound(IList<HospitalListSounds> sounds)
        {
            try
            {
                await _soundHelper.PlayHospitalProtocolsSound(sounds);
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
            }
        }

        /// <summary>
        /// The scan handler and GetCowFromHerdService use the _scannedAnimal field directly, so
        /// assignments made there raise no ScannedAnimal change notification.
        /// </summary>
        public WorklistAnimalViewModel ScannedAnimal
        {
            get => _scannedAnimal;
            set
            {
                _scannedAnimal = value;
                RaisePropertyChanged("ScannedAnimal");
            }
        }

        public WorklistAnimalViewModel AnimalToAdd
        {
            get => _animalToAdd;
            set
            {
                _animalToAdd = value;
                RaisePropertyChanged("AnimalToAdd");
            }
        }

        public bool RetainScannerStatus => NavigationService.RetainScannerStatus;

        public IList<EventEntryDefinition> EventsDefinitions { get; private set; }

        public IUserAction<EventItemChangeViewModel> RemoveEventChangeAction { get; set; }

        public bool HospitalModalDisplayed { get; set; }
        
        public bool FromUndoAction { get; set; }
        
        #region Action handlers

        /// <summary>
        /// On open worklists the animal is handled in place through OnSelectedAnimalAction. Every
        /// other list type opens the comments page for the tapped animal.
        /// </summary>
        public async Task SelectAnimalCommandExecute(WorklistAnimalViewModel animal)
        {
            if (NavigationService.CurrentListType == WorklistType.OpenWorklist)
            {
                NextOnListType = NavigationService.CurrentListType;
                OnSelectedAnimalAction();
            }
            else
            {
                await NavigationService.Navigation.Navigate<AnimalCommentsViewModel, WorklistAnimalViewModel>(animal);
            }
        }

        /// <summary>
        /// Detaches itself from Scanned, so further scans are ignored while one is being handled.
        /// OnScanReceivedActionAsync re-attaches it when the worklist is updating, when no animal
        /// is found, and after a normal pass. On Android the action runs through _lock.RunAsync; on
        /// other platforms it runs directly.
        /// </summary>
        public Task OnScanReceivedAsync(object sender, string electronicId)
        {
            try
            {
                // While a modal is shown the scan is dropped and the handler stays attached.
                if (!_modalDisplayed)
                {
                    lock (this)
                    {
                        _bluetoothHelper.Scanned -= OnScanReceivedAsync;
                    }

                    return DeviceInfo.Platform == DevicePlatform.Android
                        ? _lock.RunAsync(() => OnScanReceivedActionAsync(electronicId))
                        : OnScanReceivedActionAsync(electronicId);
                }

                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                // Exceptions are reported to diagnostics and a completed task is returned, so the
                // event raiser sees no failure.
                DiagnosticsHelper.Instance?.ProcessException(e);

                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Finds the scanned electronic ID among the done animals first, then the to-do animals,
        /// with an exact string match on DisplayIdentification. A found cow goes either to the
        /// pen-correction dialog or to normal selection, depending on the pen's settings.
        /// </summary>
        public async Task OnScanReceivedActionAsync(string electronicId)
        {
            // Scans that arrive while the worklist is updating are discarded after notifying the
            // view; the handler is attached again for the next scan.
            if (_worklistService.IsUpdatingWorklist)
            {
                WaitForWorklistUpdates?.Invoke(this, EventArgs.Empty);

                lock (_lock)
                {
                    _bluetoothHelper.Scanned += OnScanReceivedAsync;
                }

                return;
            }

            if (_modalDisplayed) return;
          
            ScanningMessage?.Invoke(this, new AlertMessage(this, Constants.ScanningMsg, AlertMessageAction.ShowMessage));
            _stopWatch.Restart();

            var cowsToFind = (from a in DoneAnimals
                where a.DisplayIdentification == electronicId
                select a.WorklistCow).ToList();

            var alreadyScannedAnimal = cowsToFind.FirstOrDefault();

            // A repeat scan of a done animal buzzes unless RetainScannerStatus is set. The cow
            // stays in cowsToFind, so handling continues with it below.
            if (alreadyScannedAnimal != null)
            {
                if (!NavigationService.RetainScannerStatus)
                {
                    _soundHelper.PlayBuzzSound();
                    ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                }
            }
            else
            {
                // The to-do list is consulted only when no done animal matched.
                var toDoAnimal = ToDoAnimals.FirstOrDefault(a => a.DisplayIdentification == electronicId)?.WorklistCow;
                if (toDoAnimal != null)
                    cowsToFind.Add(toDoAnimal);
            }

            var existEidInToDo = cowsToFind.Any();

            // For an ID on neither list, the herd service lookup refreshes the to-do binding and
            // the selected cow. cowsToFind is unchanged, so the check below still buzzes and
            // raises ScannedAnimalNotFound.
            if (!existEidInToDo)
            {
                var cow = await GetCowFromHerdService();
                if (cow != null)
                {
                    await this.RaisePropertyChanged("ToDoAnimals");
                    RunMedium(RefreshSelectedCowFromModel);
                }
            }

            var animal = cowsToFind.FirstOrDefault();
            // The not-found path re-attaches the scan handler before returning so the next tag can
            // be read.
            if (animal == null)
            {
                _soundHelper.PlayBuzzSound();
                ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);

                lock (_lock)
                {
                    _bluetoothHelper.Scanned += OnScanReceivedAsync;
                }

                return;
            }

            // Pen correction applies only when the pen allows it and one of these four options is
            // set; any other option falls through to normal selection.
            if (WorklistPen.CanPenCorrect == YesNoOption.Yes && (WorklistPen.PenCorrection == PenCorrectionOption.Move ||
                                                                 WorklistPen.PenCorrection == PenCorrectionOption.MarkDone ||
                                                                 WorklistPen.PenCorrection == PenCorrectionOption.Vetlist ||
                                                                 WorklistPen.PenCorrection == PenCorrectionOption.MoveNone))
            {
                // CurrentPenNumber is set to this pen before the dialog is shown, since
                // ShowPenCorrectionDialog parses it with int.Parse. The flag is cleared so that
                // the dialog opens; ShowPenCorrectionDialog sets it again.
                CurrentPenNumber = WorklistPen.PenNumber.ToString();
                PenDialogDisplayed = false;

                // The view model is taken from the to-do list first and then the done list, the
                // reverse of the lookup above. It is stored in the field, so no ScannedAnimal
                // notification fires.
                _scannedAnimal = ToDoAnimals.FirstOrDefault(a => a.DisplayIdentification == electronicId) ??
                                 DoneAnimals.FirstOrDefault(a => a.DisplayIdentification == electronicId);

                await ShowPenCorrectionDialog(animal);
            }
            else
            {
                _scannedAnimal = ToDoAnimals.FirstOrDefault(a => a.DisplayIdentification == electronicId) ??
                                 DoneAnimals.FirstOrDefault(a => a.DisplayIdentification == electronicId);

                // Selecting the scanned animal here is what OnSelectedAnimalAction acts on below.
                SelectedAnimal = _scannedAnimal;

                SelectedAnimal.CowSelectedNumber = animal.CowNumber;

                if (animal.IdentityValue != electronicId)
                {
                    SelectedAnimal.DisplayIdentification = electronicId;
                }

                SwapRfidAnimalFlagAction?.Invoke(this, EventArgs.Empty);
                OnSelectedAnimalAction();
            }

            // Hides the scanning message shown when this scan started; the not-found and
            // worklist-updating paths return before reaching it.
            ScanningMessage?.Invoke(this, new AlertMessage(this, Constants.ScanningMsg, AlertMessageAction.HideMessage));

            lock (_lock)
            {
                _bluetoothHelper.Scanned += OnScanReceivedAsync;
            }

            return;
        }

        /// <summary>
        /// Runs after returning from event entry. It refreshes the event bindings, reloads
        /// SelectedAnimal from NavigationService.CurrentWorlistAnimal, and runs a pending
        /// mark-as-done request once.
        /// </summary>
        public async Task CheckAddEventAsync()
        {
            if (NavigationService.CurrentWorlistAnimal == null) return;

            await RaisePropertyChanged("SelectedAnimal");
            await RaisePropertyChanged("AddedEvents");
            await RaisePropertyChanged("HasAddedEvents");
            await RaisePropertyChanged("ShowNoEventsAddedLabel");
            await RaisePropertyChanged("ShowEventList");

            SelectedAnimal = NavigationService.CurrentWorlistAnimal;
            // StringEvents is assigned to itself so that its setter runs again for the reloaded
            // animal.
            if (SelectedAnimal != null) SelectedAnimal.StringEvents = SelectedAnimal.StringEvents;

            if (NavigationService.MarkAsDone)
            {
                await MarkAnimalDoneCommand.ExecuteAsync(null);
                // The flag is cleared after the mark command finishes, so the request is consumed
                // once.
                NavigationService.MarkAsDone = false;
            }
        }

        /// <summary>
        /// Opens the cow card for the resolved cow, or does nothing if no cow is found. It first
        /// sets navigation flags so the card keeps the scanner state, disables cow navigation, and
        /// records the worklist as the data source.
        /// </summary>
        public async Task ShowCowCardCommandExecuteAsync()
        {
            var cow = await GetCowFromHerdService();

            if (cow == null) return;

            NavigationService.CurrentCow = new CowViewModel(cow, _herdService);
            NavigationService.DisableCowNavigation = true;
            NavigationService.RetainScannerStatus = true;
            NavigationService.DataSourceCowcard = DataSourceType.Worklist;
            _refreshQueuedItems = false;
            await NavigationService.Navigation.Navigate<CowCardViewModel>();
        }

        /// <summary>
        /// Leaves NavigationService.CurrentCow unchanged when no cow is resolved.
        /// </summary>
        public async Task UpdateCurrentCow()
        {
            var cow = await GetCowFromHerdService();

            if (cow != null) NavigationService.CurrentCow = new CowViewModel(cow, _herdService);
        }
        #endregion
        
        #region Private Methods
        
        /// <summary>
        /// The status is set first because GetWorklistChange copies MarkedDate into the change's
        /// CreatedAt.
        /// </summary>
        public async Task MarkDoneKeepInOtherPen()
        {
            SetDoneAnimalStatus();
            await QueueAndProcessChange(GetWorklistChange(SelectedAnimal));
        }

        /// <summary>
        /// With a scanned animal, the cow comes from the current dairy by cow number. Without one,
        /// the scanner's last Rfid is mapped through DairyScannableIdsItems to a backend ID and
        /// then to a herd cow. Any exception is logged and null is returned.
        /// </summary>
        public async Task<Cow> GetCowFromHerdService()
        {
            try
            {
                var sem = new SemaphoreSlim(1);

                Cow cow;

                string electronicId;
                if (_scannedAnimal != null)
                {
                    // Animals not identified electronically get an empty ID, which differs from
                    // any non-empty Rfid and so forces the remote fetch below.
                    electronicId = _scannedAnimal.IdentificationType == IdentificationType.Electronic
                        ? _scannedAnimal.DisplayIdentification
                        : string.Empty;
                }
                else
                {
                    electronicId = string.Empty;
                }

                if (_scannedAnimal != null)
                {
                    cow = NavigationService.CurrentDairy.GetCow(_scannedAnimal.WorklistCow.CowNumber);
                }
                else
                {
                    var backendCowId = NavigationService.DairyScannableIdsItems.FirstOrDefault(d => d.Value == _bluetoothHelper.Rfid)?.BackendCowId;
                    var cowIndex = backendCowId == null ? null : _herdService.GetCowFromIndex(backendCowId.GetValueOrDefault());
                    cow = cowIndex == null ? null : _herdService.GetCow(_dairyId, cowIndex.CowNumber, DateTimeOffset.UtcNow);
                }

                // The local cow is discarded when it is missing or when the scanned animal's ID
                // does not match the scanner's last read. For example, a scanned animal showing
                // "A" while Rfid is "B" is refetched by "B".
                if (cow == null || electronicId != _bluetoothHelper.Rfid)
                {
                    var currentDairyCowId = await _herdService.FetchCowIdByElectronicIdAsync(_bluetoothHelper.Rfid, NavigationService.CurrentDairySummary.Id, NavigationService.DairyScannableIdsItems);
                    // A zero cow ID means the electronic ID is not known for the current dairy,
                    // and the result is null.
                    if (currentDairyCowId == 0)
                    {
                        return null;
                    }

                    await sem.WaitAsync();
                    var getCowInventoryTask = _herdService.HaveInventoryCows(_dairyId);
                    var getUpdatesHerdTask = _herdService.HaveUpdatesHerd(_dairyId);

                    await Task.WhenAll(getCowInventoryTask, getUpdatesHerdTask);

                    // For LUID data, the herd is refreshed when no inventory cows exist, and the
                    // filters are reloaded when herd updates exist, before the cow is fetched.
                    if (_isluidData)
                    {
                        if (!getCowInventoryTask.Result)
                        {
                            await this.RunSafe(() => _herdService.UpdateHerdAsync(_dairyId));
                        }

                        if(getUpdatesHerdTask.Result)
                        {
                            await this.RunSafe(() => _worklistService.GetLuidFilters(_dairyId));
                        }
                    }

                    cow = await this.RunSafe(() => _herdService.FetchCowAsync(_dairyId, currentDairyCowId));
                    // The herd service's IsLuidData flag is reset after each fetch on this path.
                    _herdService.IsLuidData = false;
                    sem.Release();
                }

                return cow;
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                return null;
            }
        }

        /// <summary>
        /// Null when the herd service has no pen with this number.
        /// </summary>
        public ulong? GetPenId(int penNumber)
        {
            return _herdService.GetPen(penNumber)?.Id;
        }

        /// <summary>
        /// Same remote lookup as GetCowFromHerdService but for an explicit electronic ID, with no
        /// local lookup and no herd refresh; zero or an exception yields null.
        /// </summary>
        public async Task<Cow> GetCowFromCarePkg(string eid)
        {
            try
            {
                var cowId = await _herdService.FetchCowIdByElectronicIdAsync(eid, NavigationService.CurrentDairySummary.Id, NavigationService.DairyScannableIdsItems);
                if (cowId == 0)
                {
                    return null;
                }

                return await this.RunSafe(() => _herdService.FetchCowAsync(_dairyId, cowId));
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                return null;
            }
        }

        /// <summary>
        /// Setting PenDialogDisplayed before navigating keeps repeated scans from opening the page
        /// twice, and ViewAppeared applies and clears it. CurrentPenNumber must parse and name a
        /// known pen, otherwise int.Parse or .Value throws.
        /// </summary>
        public async Task ShowPenCorrectionDialog(Cow cow)
        {
            if (PenDialogDisplayed) return;

            PenDialogDisplayed = true;

            var penId = GetPenId(int.Parse(CurrentPenNumber)).Value;
            PenCorrectionCow = new PenCorrectionCow
            {
                Cow = cow,
                DisplayIdentityNumber = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id)),
                PenNumber = int.Parse(CurrentPenNumber),
                PenId = penId,
                DateEntered = DateTimeOffset.UtcNow,
                Mode = PenCorrectionMode.Add
            };
             
            await NavigationService.Navigation.Navigate<PenCorrectionViewModel, PenCorrectionCow>(PenCorrectionCow);
            _refreshQueuedItems = false;
        }

        /// <summary>
        /// Looks up the pen in the current list by penNumber and removes the matching animal from
        /// it. A pen left with no animals is removed from the list; for example, a pen holding one
        /// cow disappears after that cow is removed.
        /// </summary>
        public void RemoveAnimalFromPenList(int penNumber, int cowNumber)
        {
            var selectedPen = NavigationService.CurrentList?.Pens?.FirstOrDefault(p => p.PenNumber == penNumber);

            if (selectedPen == null) return;

            var worklistPenViewModel = selectedPen as WorklistPenViewModel;
            // The animal is matched by SelectedAnimal's cow number.
            var cowInPen =
                worklistPenViewModel.Animals.FirstOrDefault(a => a.CowNumber == SelectedAnimal.CowNumber);

            if (cowInPen == null) return;

            worklistPenViewModel.Animals.Remove(cowInPen);

            if (worklistPenViewModel.Animals.Count == 0)
                NavigationService.CurrentList.Pens.Remove(selectedPen);
        }
        
        /// <summary>
        /// After the same LUID refresh as GetCowFromHerdService, verifies the cow by both ID and
        /// electronic ID. An unverified cow buzzes and shows an error, returning null. A verified
        /// cow is looked up on this worklist, gets its herd IDs copied on, and plays a ding; if it
        /// is not on the worklist, null comes back silently.
        /// </summary>
        public async Task<WorklistCow> GetCowByEid(string eid, ulong cowId)
        {
            try
            {

                var sem = new SemaphoreSlim(1);

                await sem.WaitAsync();
                var getCowInventoryTask = _herdService.HaveInventoryCows(_dairyId);
                var getUpdatesHerdTask = _herdService.HaveUpdatesHerd(_dairyId);

                await Task.WhenAll(getCowInventoryTask, getUpdatesHerdTask);

                if (_isluidData)
                {
                    if (!getCowInventoryTask.Result)
                    {
                        await this.RunSafe(() => _herdService.UpdateHerdAsync(_dairyId));
                    }

                    if (getUpdatesHerdTask.Result)
                    {
                        await this.RunSafe(() => _worklistService.GetLuidFilters(_dairyId));
                    }
                }

                var cow = await this.RunSafe(() => _herdService.GetAndVerifyCowAsyncV2(_dairyId, cowId, null, eid));

                if (cow == null)
                {
                    _soundHelper.PlayBuzzSound();
                    DranovexConfirm($"Eid: {eid} and  cowId: {cowId} were not found", Configuration.MessageTitles.SearchAndScanErrorTitle);

                    sem.Release();
                    return null;
                }

                var worklistCow = await this.RunSafe(() => _worklistService.FindCowFromWorklist(cowId, _dairyId, WorklistPen.WorklistId, NavigationService.CurrentList.ListType));

                if (worklistCow != null)
                {
                    worklistCow.DairyCowId = cow.Id;
                    worklistCow.CowNumber = cow.CowNumber;
                    worklistCow.VisualId = cow.VisualId;
                    _soundHelper.PlayDingSound();
                }

                sem.Release();
                return worklistCow;
                    
            }
            catch (Exception ex)
            {
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
                return null;
            }

        }

        /// <summary>
        /// The search runs on a background task; the second argument is true when the text is
        /// blank, and failures are passed to UnwrapExceptionOnMainThread with AsyncDispatcher.
        /// </summary>
        private void OnSearchCriteriaChanged(string searchBy)
        {
            Task.Run(() => _debouncedSearch.Invoke(searchBy, string.IsNullOrWhiteSpace(searchBy), true)).UnwrapExceptionOnMainThread(AsyncDispatcher);
        }

        /// <summary>
        /// Acts only when a connection is available. It starts queue processing in the background
        /// and, when items are queued, reconciles them with the worklist.
        /// </summary>
        private void NetworkHelperOnStatusChanged(object sender, EventArgs e)
        {
            if (!_networkHelper.IsInternetConnectionAvailable) return;

            Task.Run(() => ProcessChangeQueue());

            if (QueueCount != 0)
            {
                Task.Run(() => ReconcileChangesWithWorklist());
                // Runs synchronously while the background queue processing may still be running,
                // so it sees the queue as it stands at that moment.
                ReconcileAnimalsInQueue();
            }
        }

        /// <summary>
        /// Closing is cancelled when ShowQueuedItemWarning returns true; otherwise the item is
        /// unselected after a 150 ms delay and the page closes.
        /// </summary>
        private async Task BackCommandExecuteAsync()
        {
            if (await ShowQueuedItemWarning()) return;
            await Task.Delay(150);
            UnSelectItem();
            await NavigationService.Navigation.Close(this);
        }

        private async Task MarkAnimalCommandExecuteAsync()
        {
            DisableActions = true;
            if (SelectedAnimal == null) return;

            DoneAnimalEvent?.Invoke(this, EventArgs.Empty);
            // MarkAnimalAction also closes the page, so the done sound plays after the navigation
            // back has run.
            await MarkAnimalAction();
            _soundHelper?.PlayDoneCowSound();
            DisableActions = false;
        }

        /// <summary>
        /// Connects the scanner first behind a wait message, then records the animal's add-to-list
        /// choice, saves queued changes for lists other than open worklists, updates the list and
        /// closes the page. DisableActions is reset in finally whatever the outcome.
        /// </summary>
        private async Task MarkAnimalQueuedCommandExecuteAsync()
        {
            try
            {
                IsProcessingWaitActive = true;
                WaitProcessingMessage?.Invoke(this, new AlertMessage(this, message: "Connecting Bluetooth..."));
                await ConnectBluetoothScannerIfTurnedOn();
                // Passing a null message hides the wait message.
                WaitProcessingMessage?.Invoke(this, new AlertMessage(this, message: null));
                IsProcessingWaitActive = false;
                
                DisableActions = true;
                SelectedAnimal.WorklistCow.IsAddAnimalToList = SelectedAnimal.AddAnimalToList;

                _soundHelper.PlayDoneCowSound();
                await RaisePropertyChanged(nameof(SelectedAnimal));

                if (SelectedAnimal.WorklistCow.ListType != WorklistType.OpenWorklist)
                {
                    SaveChangesForQueuedAnimalAsync();
                }

                _worklistService.UpdateListWithAnimalDetails(SelectedAnimal.WorklistCow);

                await BackCommandExecuteAsync();
            }
            catch (Exception ex)
            {
                DiagnosticsHelper.Instance?.ProcessException(ex);
            }
            finally
            {
                DisableActions = false;
            }
        }

        /// <summary>
        /// Marks the selected animal done with the local time, saves and marks it through
        /// SaveChangesAndMarkAnimalAsDone, updates the stored list, and then closes the page.
        /// </summary>
        private async Task MarkAnimalAction()
        {
            SelectedAnimal.Status = ChangeStatus.Done;
            SelectedAnimal.MarkedDate = DateTimeOffset.Now;
            SelectedAnimal.WorklistCow.IsAddAnimalToList = SelectedAnimal.AddAnimalToList;

            await RaisePropertyChanged(nameof(SelectedAnimal));

            await SaveChangesAndMarkAnimalAsDone();

            _worklistService.UpdateListWithAnimalDetails(SelectedAnimal.WorklistCow);

            await BackCommandExecuteAsync();
        }

        /// <summary>
        /// The change is always queued first so it is kept when offline. Online, the whole queue
        /// for this dairy, worklist and user is processed. Offline, a single entry maps the cow to
        /// true; for example, cow 42 gives {42: true}.
        /// </summary>
        private async Task<Dictionary<ulong, bool>> QueueAndProcessChange(HerdChangeUpsert herdChange)
        {
            var currentDairy = NavigationService.CurrentDairy;

            _worklistService.QueueWorklistChange(herdChange);

            return _networkHelper.IsInternetConnectionAvailable ? await this.RunSafe(() => _worklistService.ProcessChangeQueue(currentDairy.Model.Id, WorklistPen.WorklistId, NavigationService.CurrentUser.User.Id, false)) :
                new Dictionary<ulong, bool> {{herdChange.DairyCowId.Value, true}};
        }

        #endregion

        #pragma warning disable RECS0165
        /// <summary>
        /// Offline marks get SyncError, which ReconcileAnimalsInQueue later turns into Done once
        /// the queue no longer holds the cow.
        /// </summary>
        private void SetDoneAnimalStatus()
        {
            if (SelectedAnimal != null)
            {
                SelectedAnimal.Status = _networkHelper.IsInternetConnectionAvailable ? ChangeStatus.Done : ChangeStatus.SyncError;
                SelectedAnimal.MarkedDate = DateTimeOffset.Now;
            }
        }

        #pragma warning restore RECS0017

        private void SetQueueAnimalStatus()
        {
            if (SelectedAnimal != null)
            {
                SelectedAnimal.Status = ChangeStatus.Queued;
                SelectedAnimal.MarkedDate = DateTimeOffset.Now;
            }
        }

        /// <summary>
        /// Undoes a done animal. The undo is applied through the worklist service, the list is
        /// checked for unhandled animals, and every done entry with the same DairyCowId is dropped.
        /// The animal's saved file is removed, and for open worklists any queued change for the cow
        /// is deleted.
        /// </summary>
        private async Task UndoDoneCommandExecuteAsync(WorklistAnimalViewModel animal)
        {
            // Joined here: nothing else starts the undo's own list update (.10).
            await UpdateQueueList(animal);
            _worklistService.ExecuteUndoAnimalAction(animal.WorklistCow);

            _stopWatch.Restart();

            _saveChangeMessage = "Updating list...";

            await CheckUnhandledWorklistAnimals();

            // Rebuilds the linked list without any entry sharing the cow's DairyCowId, so
            // duplicates of that cow are removed as well.
            _doneAnimals = new LinkedList<WorklistAnimalViewModel>(_doneAnimals.Where(m => m.WorklistCow.DairyCowId != animal.WorklistCow.DairyCowId));

            _worklistService.RemoveFileWithAnimals(animal.WorklistCow);


            // Queued items are deleted only on open worklists, only online, and only when
            // FromUndoAction is set.
            if (_networkHelper.IsInternetConnectionAvailable && animal.ListType == WorklistType.OpenWorklist && FromUndoAction)
            {
                var allQueueChanges = _worklistService.GetQueuedWorklistChanges(_dairyId, WorklistPen.WorklistId, WorklistPen.PenNumber);
                var currentDairy = NavigationService.CurrentDairy;
                var herdChangeQueueItem = allQueueChanges.FirstOrDefault(c => c.DairyCowId == animal.WorklistCow.DairyCowId);
                if (herdChangeQueueItem != null)
                {
                    await _worklistService.DeleteQueueItemByCow(_dairyId, WorklistPen.WorklistId, currentDairy.Model.Id, animal.WorklistCow.DairyCowId, NavigationService.CurrentUser.User.Id);
                }
            }

            await RaisePropertyChanged("ToDoAnimals");
            await RaisePropertyChanged("DoneAnimals");
        }

        private void ReconcileAnimalsInQueue()
        {
            if (!_networkHelper.IsInternetConnectionAvailable) return;

            // Only SyncError and QueuedHospital animals are candidates for reconciliation.
            var animalsNotSynced = DoneAnimals.Where(a => a.Status == ChangeStatus.SyncError || a.Status == ChangeStatus.QueuedHospital);
            if (!animalsNotSynced.Any()) return;
            var changeQueue = _worklistService.GetQueuedWorklistChanges(_dairyId, WorklistPen.WorklistId, WorklistPen.PenNumber);

            // Status becomes Done when the queue holds no change for the cow. For example, cow 10
            // with SyncError and cow 11 with QueuedHospital, with only 11 queued, leave 10 Done
            // and 11 unchanged.
            animalsNotSynced.ToList().ForEach(a =>
                a.Status = !changeQueue.Any(c => c.DairyCowId == a.WorklistCow.DairyCowId) ? ChangeStatus.Done : a.Status);
        }

        /// <summary>
        /// Any list type other than pregnancy, health or treatment maps to a breeding change, or to a
        /// vet list change (sent with the cow's stored events) on a veterinary list. Only
        /// pregnancy lists marked online start as Synced; everything else starts as SyncError.
        /// </summary>
        private HerdChangeUpsert GetWorklistChange(WorklistAnimalViewModel animal)
        {
            var addAnimalToList = animal.AddAnimalToList;

            var type = NavigationService.CurrentList?.ListType == WorklistType.PregnancyWorklist
                ? HerdChangeType.PregnancyWorklist
                : NavigationService.CurrentList?.ListType == WorklistType.HealthWorklist
                    ? HerdChangeType.HealthWorklist
                    : NavigationService.CurrentList?.ListType == WorklistType.TreatmentWorklist ? HerdChangeType.TreatmentWorklist
                        : NavigationService.CurrentList?.ListType == WorklistType.Veterinary ? HerdChangeType.VetList : HerdChangeType.BreedingWorklist;

            return new HerdChangeUpsert()
            {
                CreatedAt = animal.MarkedDate,
                ResponsibleId = NavigationService.CurrentUser.User.Id,
                DairyCowId = animal.WorklistCow.DairyCowId,
                IdentificationType = animal.IdentificationType,
                ChangeType = type,
                ChangeStatus = NavigationService.CurrentList.ListType == WorklistType.PregnancyWorklist && _networkHelper.IsInternetConnectionAvailable ? ChangeStatus.Synced : ChangeStatus.SyncError,
                PenId = GetPenId(animal.WorklistCow.PenNumber),
                PenNumber = animal.WorklistCow.PenNumber,
                DairyId = _dairyId,
                WorklistId = WorklistPen.WorklistId,
                IsDeleted = false,
                AddAnimalToList = addAnimalToList
            };
        }

        /// <summary>
        /// Uses the same list-type mapping as GetWorklistChange, but the change always starts as
        /// Queued.
        /// </summary>
        private HerdChangeUpsert GetWorklistChangeQueue(WorklistAnimalViewModel animal)
        {
            var addAnimalToList = animal.AddAnimalToList;

            var type = NavigationService.CurrentList?.ListType == WorklistType.PregnancyWorklist
                ? HerdChangeType.PregnancyWorklist
                : NavigationService.CurrentList?.ListType == WorklistType.HealthWorklist
                    ? HerdChangeType.HealthWorklist
                    : NavigationService.CurrentList?.ListType == WorklistType.TreatmentWorklist ? HerdChangeType.TreatmentWorklist
                        : NavigationService.CurrentList?.ListType == WorklistType.Veterinary ? HerdChangeType.VetList
                        : HerdChangeType.BreedingWorklist;

            return new HerdChangeUpsert()
            {
                CreatedAt = animal.MarkedDate,
                ResponsibleId = NavigationService.CurrentUser.User.Id,
                DairyCowId = animal.WorklistCow.DairyCowId,
                IdentificationType = animal.IdentificationType,
                ChangeType = type,
                ChangeStatus = ChangeStatus.Queued,
                PenId = GetPenId(animal.WorklistCow.PenNumber),
                PenNumber = animal.WorklistCow.PenNumber,
                DairyId = _dairyId,
                WorklistId = WorklistPen.WorklistId,
                IsDeleted = false,
                AddAnimalToList = addAnimalToList
            };
        }

        /// <summary>
        /// Does nothing when toggling is disabled or when the connection already matches the
        /// switch. A connected scanner is cancelled; otherwise it reconnects to the last device.
        /// For example, turning the switch on while disconnected connects to LastConnectedDevice.
        /// </summary>
        private async Task ToggleRfidCommandExecuteAsync()
        {
            if (!_bluetoothHelper.ToggleEnabled) return;
            if (_bluetoothHelper.IsConnected == SwitchChecked) return;

            if (_bluetoothHelper.IsConnected)
            {
                _bluetoothHelper.Cancel();

                OnScannerStatusChanged();

                PlayScannerSound();
                ShowScannerNotification();
            }
            else
            {
                // With no device remembered there is nothing to reconnect to, so the switch is
                // turned back off.
                if (string.IsNullOrEmpty(_bluetoothHelper.LastConnectedDevice))
                {
                    SwitchChecked = false;
                    return;
                }

              await _bluetoothHelper.Connect(_bluetoothHelper.LastConnectedDevice);
              OnScannerStatusChanged();

              PlayScannerSound();
              ShowScannerNotification();
            }
        }
    }
}
