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

        public override void ViewAppeared()
        {
            // Check if there has been updates to the queue
            UpdateQueue?.Invoke(this, EventArgs.Empty);

            // Runs once after returning from the pen correction dialog. The flag is cleared at the
            // end, so the next appearance does not repeat this work.
            if (PenDialogDisplayed)
            {
                if (WorklistPen.PenCorrection == PenCorrectionOption.Move)
                {
                    // Fire-and-forget. SelectedAnimal is read just below without waiting for this
                    // refresh. The cow's move to this pen is queued and sent the same way.
                    Task.Run(() => UpdateCurrentCow());
                    Task.Run(() => PenCorrectionMoveFlow());

                    if (SelectedAnimal == null)
                    {
                        _soundHelper.PlayBuzzSound();
                        ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                    }

                    if (SelectedAnimal != null)
                    {
                        var originalPenNumber = SelectedAnimal.WorklistCow.PenNumber;
                        // int.Parse throws on an empty or non-numeric pen number. The old pen
                        // number is captured first so the animal can be taken off that pen's list.
                        SelectedAnimal.WorklistCow.PenNumber = int.Parse(CurrentPenNumber);

                        // The outer lambda awaits nothing. The mark-done call is started inside it
                        // without being awaited, so removal from the old pen can finish before the
                        // change is queued.
                        Task.Run(async () =>
                        {
                            Task.Run(() => MarkDoneKeepInOtherPen());
                            RemoveAnimalFromPenList(originalPenNumber, SelectedAnimal.CowNumber);
                        });
                    }
                }

                // MarkDone and MoveNone share one path. An animal with no status gets its sound
                // and is selected. A missing animal buzzes. An animal that is already queued plays
                // the done sound, unless it is a hospital animal.
                if (WorklistPen.PenCorrection is PenCorrectionOption.Stay ||
                    WorklistPen.PenCorrection is PenCorrectionOption.MoveNone)
                {
                    if (SelectedAnimal != null && SelectedAnimal.Status == null)
                    {
                        // Only these list types refresh the current cow, and only for
                        // electronically identified animals.
                        var listTypeValid = NavigationService.CurrentList.ListType switch
                        {
                            WorklistType.Todo => true,
                            _ => false
                        };

                        if (listTypeValid)
                        {
                            if (SelectedAnimal.IdentificationType == IdentificationType.Scan)
                            {
                                Task.Run(() => UpdateCurrentCow());
                            }
                        }

                        if(!SelectedAnimal.IsHospitalListAnimal)
                            PlayNeededCowSound();

                        SelectedAnimal.IsSelected = true;
                        RaisePropertyChanged(nameof(SelectedAnimal));
                    }
                    else
                    {
                        if (SelectedAnimal == null)
                        {
                            _soundHelper.PlayBuzzSound();
                            ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                        }
                        else
                        {
                            // The >= check relies on the order of the ChangeStatus values. Every
                            // status at or above Queued counts as already handled, except
                            // QueuedHospital.
                            if (SelectedAnimal?.Status >= ChangeStatus.Queued && !SelectedAnimal.IsHospitalListAnimal)
                                _soundHelper.PlayDoneCowSound();
                        }
                    }
                }

                PenDialogDisplayed = false;
            }

            base.ViewAppeared();
        }

        /// <summary>
        /// Detaches the scan and tag-assignment handlers, so reads that come in while the page is
        /// hidden go nowhere. The network handler stays attached until ViewDestroy.
        /// </summary>
        public override void ViewDisappeared()
        {
            NavigationService.CurrentPage = null;
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            base.ViewDisappeared();

            // Cleared last, so the next ViewAppeared is treated as the first appearance.
            _alreadyAppeared = false;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            NavigationService.CurrentList = null;
            _networkHelper.NetworkStatusChanged -= NetworkHelperOnStatusChanged;

            base.ViewDestroy(viewFinishing);
        }

        #endregion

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
        /// async void: exceptions are not seen by any caller. An animal without a status goes back
        /// to to-do before it is marked done in the other pen.
        /// </summary>
        public async void PenCorrectionlistMoveAction()
        {
            if (SelectedAnimal != null)
            {
                SelectedAnimal.ShowAddAnimalsLabels = false;

                if (SelectedAnimal.Status == null)
                {
                    _toDoAnimals.Add(SelectedAnimal);
                    ToDoAnimals.ReplaceWith(_toDoAnimals);
                }

                await RaisePropertyChanged(nameof(ToDoAnimals));

                await MarkDoneKeepInOtherPen();
            }

            if (SelectedAnimal != null && !SelectedAnimal.IsHospitalListAnimal)
                PlayNeededCowSound();
        }

        public async void PenCorrectionVetlistMoveAction()
        {
            if (SelectedAnimal == null) return;

            SelectedAnimal.ShowAddAnimalsLabels = true;
            if (SelectedAnimal.Status == null)
            {
                _toDoAnimals.Add(SelectedAnimal);
                ToDoAnimals.ReplaceWith(_toDoAnimals);
            }

            await RaisePropertyChanged(nameof(ToDoAnimals));

            await MarkDoneKeepInOtherPen();
            if (!SelectedAnimal.IsHospitalListAnimal)
                PlayNeededCowSound();
        }

        /// <summary>
        /// The final else cannot be reached. Status is either null or non-null, so the buzz and
        /// not-found path never runs.
        /// </summary>
        public async Task PenCorrectionMarkAsDoneAction()
        {
            SelectedAnimal.ShowAddAnimalsLabels = false;

            if (SelectedAnimal.Status == null)
            {
                // Electronically identified animals are marked done at once. Other animals are put
                // at the head of to-do so they can be added by hand.
                if (SelectedAnimal.IdentificationType == IdentificationType.Scan)
                {
                    await MarkAnimalAction();
                }
                else
                {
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
        /// Collects sound names from items whose definition asks for a sound, excluding photo
        /// items, and lowercases them. Empty values are skipped. Returns 0 on any failure.
        /// </summary>
        public async Task<int> PlayNeededCowSound()
        {
            try
            {
                var itemsWithSounds = SelectedAnimal.Items.Where(i =>
                    _itemDefinitions.Any(x =>
                        i.ItemNumber == x.ItemNumber && x.PlaySound)).ToList();
                IList<string> sounds = new List<string>();

                foreach (var item in itemsWithSounds)
                {
                    var soundToLookFor = item?.Value?.ToString();
                    if(!string.IsNullOrEmpty(soundToLookFor))
                        sounds.Add(soundToLookFor.ToLower());
                }
                

                // The last argument is false for hospital list animals.
                return await _soundHelper.PlayNeededCowSoundAsync(_dairyId, sounds, !SelectedAnimal.IsHospitalListAnimal);
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                return 0;
            }
        }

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

        public async Task SelectAnimalCommandExecute(WorklistAnimalViewModel animal)
        {
            // Tapping the animal already selected opens its comments; any other tap selects it.
            if (animal != null && animal == SelectedAnimal && animal.IsSelected)
            {
                await NavigationService.Navigation.Navigate<AnimalCommentsViewModel, WorklistAnimalViewModel>(animal);
                return;
            }

            if (SelectedAnimal != null) SelectedAnimal.IsSelected = false;
            if (animal == null)
            {
                SelectedAnimal = null;
                _selectedCowNumber = -1;
                return;
            }

            ScannedAnimal = null;
            _selectedCowNumber = animal.CowNumber;
            SelectedAnimal = animal;
            OnSelectedAnimalAction();
        }

        /// <summary>
        /// Marks the selected animal and plays its sound: the needed-cow sound while it has no
        /// status, the done sound once it has one. Hospital animals play neither.
        /// </summary>
        private void OnSelectedAnimalAction()
        {
            if (SelectedAnimal == null) return;
            SelectedAnimal.IsSelected = true;
            if (SelectedAnimal.IsHospitalListAnimal) return;
            if (SelectedAnimal.Status == null) PlayNeededCowSound();
            else _soundHelper.PlayDoneCowSound();
        }

        /// <summary>
        /// Handles a tag read from the scanner. The handler unsubscribes itself before any work
        /// starts, so a second read cannot re-enter while one is being handled. Every completed or
        /// abandoned path in OnScanReceivedActionAsync subscribes it again. Reads that arrive while
        /// a modal is showing are dropped without any re-subscription.
        /// </summary>
        public Task OnScanReceivedAsync(object sender, string electronicId)
        {
            try
            {
                if (!_modalDisplayed)
                {
                    lock (this)
                    {
                        _bluetoothHelper.Scanned -= OnScanReceivedAsync;
                    }

                    // On Android the action runs under _lock, so scans are handled one after
                    // another. On other platforms it runs directly.
                    return DeviceInfo.Platform == DevicePlatform.Android
                        ? _lock.RunAsync(() => OnScanReceivedActionAsync(electronicId))
                        : OnScanReceivedActionAsync(electronicId);
                }

                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                DiagnosticsHelper.Instance?.ProcessException(e);

                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Every exit path from here must re-add OnScanReceivedAsync to Scanned. A missed
        /// re-subscription leaves the scanner silent on this screen until it is re-attached
        /// elsewhere.
        /// </summary>
        public async Task OnScanReceivedActionAsync(string electronicId)
        {
            // ProcessElectronicId re-attaches the scan handler when it ends, unless the pen
            // correction dialog is showing.
            if (_modalDisplayed) return;
            await ProcessElectronicId(electronicId);
        }

        public async Task CheckAddEventAsync()
        {
            if (NavigationService.CurrentWorlistAnimal == null) return;

            await RaisePropertyChanged("SelectedAnimal");
            await RaisePropertyChanged("AddedEvents");
            await RaisePropertyChanged("HasAddedEvents");
            await RaisePropertyChanged("ShowNoEventsAddedLabel");
            await RaisePropertyChanged("ShowEventList");

            SelectedAnimal = NavigationService.CurrentWorlistAnimal;
            if (SelectedAnimal != null) SelectedAnimal.StringEvents = SelectedAnimal.StringEvents;

            if (NavigationService.MarkAsDone)
            {
                await MarkAnimalDoneCommand.ExecuteAsync(null);
                NavigationService.MarkAsDone = false;
            }
        }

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

        public async Task UpdateCurrentCow()
        {
            var cow = await GetCowFromHerdService();

            if (cow != null) NavigationService.CurrentCow = new CowViewModel(cow, _herdService);
        }
        #endregion
        
        #region Private Methods
        
        public async Task MarkDoneKeepInOtherPen()
        {
            SetDoneAnimalStatus();
            await QueueAndProcessChange(GetWorklistChange(SelectedAnimal));
        }

        /// <summary>
        /// Prefers the local herd copy. When the scanned animal has no electronic ID matching the
        /// reader's last tag, the cow is fetched from the backend instead. A returned id of 0 means
        /// not found, and the method returns null.
        /// </summary>
        public async Task<Cow> GetCowFromHerdService()
        {
            try
            {
                // The scanned animal wins over the selected one; the cow is read from the backend,
                // or from the local herd when that read fails.
                var animal = _scannedAnimal ?? SelectedAnimal;
                if (animal?.WorklistCow == null) return null;
                var dairyCowId = animal.WorklistCow.DairyCowId;
                return await RunSafe(() => _herdService.FetchCowAsync(_dairyId, dairyCowId)) ?? _herdService.GetCow(dairyCowId);
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                return null;
            }
        }

        /// <summary>
        /// Returns null when the pen number is unknown.
        /// </summary>
        public ulong? GetPenId(int penNumber)
        {
            return _herdService.GetPen(penNumber)?.Id;
        }

        public async Task ShowPenCorrectionDialog(Cow cow)
        {
            if (PenDialogDisplayed) return;

            PenDialogDisplayed = true;

            // .Value throws when the pen number has no matching pen.
            var penId = GetPenId(int.Parse(CurrentPenNumber)).Value;
            PenCorrectionCow = new PenCorrectionCow
            {
                Cow = cow,
                DisplayIdentityNumber = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id)),
                PenNumber = int.Parse(CurrentPenNumber),
                PenId = penId,
                DateEntered = DateTimeOffset.UtcNow,
                Mode = PenCorrectionMode.Worklist
            };
             
            await NavigationService.Navigation.Navigate<PenCorrectionViewModel, PenCorrectionCow>(PenCorrectionCow);
            _refreshQueuedItems = false;
        }

        /// <summary>
        /// Matches on SelectedAnimal's cow number, not on the cowNumber argument. A pen left with
        /// no animals is removed from the list.
        /// </summary>
        public void RemoveAnimalFromPenList(int penNumber, int cowNumber)
        {
            var selectedPen = NavigationService.CurrentList?.Pens?.FirstOrDefault(p => p.PenNumber == penNumber);

            if (selectedPen == null) return;

            var worklistPenViewModel = selectedPen as WorklistPenViewModel;
            var cowInPen =
                worklistPenViewModel.Animals.FirstOrDefault(a => a.CowNumber == SelectedAnimal.CowNumber);

            if (cowInPen == null) return;

            worklistPenViewModel.Animals.Remove(cowInPen);

            if (worklistPenViewModel.Animals.Count == 0)
                NavigationService.CurrentList.Pens.Remove(selectedPen);
        }
        
        /// <summary>
        /// The worklist entry of the cow with this electronic id or dairy cow id, or null.
        /// </summary>
        public Task<WorklistCow> GetCowByEid(string eid, ulong cowId) => GetCowItem(eid, cowId);

        private void OnSearchCriteriaChanged(string searchBy)
        {
            Task.Run(() => _debouncedSearch.Invoke(searchBy, string.IsNullOrWhiteSpace(searchBy), true)).UnwrapExceptionOnMainThread(AsyncDispatcher);
        }

        /// <summary>
        /// Runs only when connectivity is available. It flushes the queue in the background and
        /// reconciles queued animals when the count is non-zero.
        /// </summary>
        private void NetworkHelperOnStatusChanged(object sender, EventArgs e)
        {
            if (!_networkHelper.IsInternetConnectionAvailable) return;

            Task.Run(() => RetrieveWorklistAnimalsFromCacheAsync());

            if (QueueCount != 0)
                ReconcileAnimalsInQueue();
        }

        private async Task BackCommandExecuteAsync()
        {
            if (await ShowQueuedItemWarning()) return;
            await Task.Delay(150);
            UnSelectItem();
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// When SelectedAnimal is null, DisableActions stays true.
        /// </summary>
        private async Task MarkAnimalCommandExecuteAsync()
        {
            DisableActions = true;
            if (SelectedAnimal == null) return;

            DoneAnimalEvent?.Invoke(this, EventArgs.Empty);
            await MarkAnimalAction();
            _soundHelper?.PlayDoneCowSound();
            DisableActions = false;
        }

        private async Task MarkAnimalQueuedCommandExecuteAsync()
        {
            try
            {
                if (SelectedAnimal == null) return;
                SelectedAnimal.WorklistCow.IsAddAnimalToList = SelectedAnimal.AddAnimalToList;
                await MarkedAnimalQueue();
                _soundHelper.PlayDoneCowSound();
                await RaisePropertyChanged(nameof(SelectedAnimal));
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

        private async Task MarkAnimalAction()
        {
            SelectedAnimal.WorklistCow.IsAddAnimalToList = SelectedAnimal.AddAnimalToList;
            await MarkedAnimalDone();
            await RaisePropertyChanged(nameof(SelectedAnimal));
        }

        /// <summary>
        /// Offline, the change stays queued and the result reports this cow as true without any
        /// server call. DairyCowId.Value throws when it is null.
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
        /// Offline marks count as SyncError so that ReconcileAnimalsInQueue can turn them to Done
        /// later.
        /// </summary>
        private void SetDoneAnimalStatus()
        {
            if (SelectedAnimal != null)
            {
                SelectedAnimal.Status = ChangeStatus.Open;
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

        private async Task UndoDoneCommandExecuteAsync(WorklistAnimalViewModel animal)
        {
            // The undo action has already deleted the cow's changes; the animal goes back to
            // to-do.
            await UpdateQueueList(animal);
            FromUndoAction = false;
        }

        /// <summary>
        /// A SyncError or QueuedHospital animal becomes Done once no queued change for its cow
        /// remains. An animal that still has a queued change keeps its status.
        /// </summary>
        private void ReconcileAnimalsInQueue()
        {
            if (!_networkHelper.IsInternetConnectionAvailable) return;

            var animalsNotSynced = DoneAnimals.Where(a => a.Status == ChangeStatus.Open);
            if (!animalsNotSynced.Any()) return;
            var changeQueue = _worklistService.GetQueuedWorklistChanges(_dairyId, WorklistPen.WorklistId, WorklistPen.PenNumber);

            animalsNotSynced.ToList().ForEach(a =>
                a.Status = !changeQueue.Any(c => c.DairyCowId == a.WorklistCow.DairyCowId) ? ChangeStatus.Closed : a.Status);
        }

        /// <summary>
        /// Any list type other than pregnancy, health or treatment maps to a breeding change. Only
        /// pregnancy lists marked online start as Synced; everything else starts as SyncError.
        /// </summary>
        private HerdChangeUpsert GetWorklistChange(WorklistAnimalViewModel animal)
        {
            var addAnimalToList = animal.AddAnimalToList;

            var type = NavigationService.CurrentList?.ListType == WorklistType.Hospital ? HerdChangeType.HospitalList
                : NavigationService.CurrentList?.ListType == WorklistType.Veterinary ? HerdChangeType.VetList : HerdChangeType.SetItems;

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
        /// Same mapping as GetWorklistChange, but the change is always created as Queued.
        /// </summary>
        private HerdChangeUpsert GetWorklistChangeQueue(WorklistAnimalViewModel animal)
        {
            var addAnimalToList = animal.AddAnimalToList;

            var type = NavigationService.CurrentList?.ListType == WorklistType.Hospital ? HerdChangeType.HospitalList
                : NavigationService.CurrentList?.ListType == WorklistType.Veterinary ? HerdChangeType.VetList : HerdChangeType.SetItems;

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
        /// Does nothing when toggling is off or when the switch already matches the connection
        /// state. Reconnecting needs a previously connected device; without one the switch is reset
        /// to off.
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
