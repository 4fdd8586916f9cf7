/*
 * A detail screen for one animal on a hospital worklist. It works on the parent
 * WorklistAnimalsViewModel handed to it in Prepare. On appearing, it listens for Bluetooth tag
 * scans, applies a pending mark-as-done, then loads the cow, its withdrawal dates and active
 * protocols and plays a status sound. When returning from a pen dialog, it applies the chosen pen
 * correction to the selected animal. Scans for cows not on the worklist can open a pen correction
 * dialog; every scan is then forwarded to the parent. LoadActiveProtocols fills soundsToReproduce,
 * which PlayHospitalListSounds reads, and currentAnimal keeps one cow's sounds from replaying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Models;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Application.AppCenter;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    /// <summary>
    /// Shares selection, pen and dialog flags with the parent view model, so changes made here show
    /// on the list screen.
    /// </summary>
    public class HospitalAnimalDetailsViewModel : BaseViewModel<WorklistAnimalsViewModel>
    {
        /// <summary>
        /// Set once when the type is first used; withdrawal dates are compared with that moment,
        /// not with the current time.
        /// </summary>
        private static readonly DateTimeOffset DefaultAlertComparisonDate = DateTimeOffset.UtcNow;
        /// <summary>
        /// Shown in place of a withdrawal date that is null or empty.
        /// </summary>
        private const string _hyphen = "-";
        private readonly IBatchEntryService _batchEntryService;
        private readonly IBluetoothHelper _bluetoothHelper;
        private readonly INetworkHelper _networkHelper;
        private readonly IHerdService _herdService;
        private readonly ISoundHelper _soundHelper;
        private readonly IWorklistService _worklistService;
        private readonly IProtocolService _protocolService;
        /// <summary>
        /// Distinct protocol sounds for the current cow, rebuilt by each LoadActiveProtocols call.
        /// </summary>
        private IList<HospitalListSounds> soundsToReproduce;

        private CowViewModel _cow;
        private bool _hasMilkWithhold;
        private bool _hasMeatWithhold;
        private string _beefWithdrawalDate;
        private string _milkWithdrawalDate;
        /// <summary>
        /// False until the first ViewAppeared; the pen-dialog handling there and the sound gate in
        /// RefreshCowInformation both read it.
        /// </summary>
        private bool _alreadyAppeared = false;
        private WorklistAnimalViewModel _scannedAnimal;
        /// <summary>
        /// The last cow a sound was played for; a refresh for the same display cow number plays
        /// nothing.
        /// </summary>
        private CowViewModel currentAnimal = null;

        public HospitalAnimalDetailsViewModel(IMorpheusNavigationService nagivationService, IHerdService herdService, ISoundHelper soundHelper,
                                              IWorklistService worklistService, IBatchEntryService batchEntryService,
                                              IBluetoothHelper bluetoothHelper, INetworkHelper networkHelper, IProtocolService protocolService)
        {
            _batchEntryService = batchEntryService;
            NavigationService = nagivationService;
            _bluetoothHelper = bluetoothHelper;
            _networkHelper = networkHelper;
            // The herd service also serves as the base class's API client.
            APIClientService = _herdService = herdService;
            _soundHelper = soundHelper;
            _worklistService = worklistService;
            NavigationService.RetainScannerStatus = false;
            _protocolService = protocolService;
            Protocols = new MorpheusObservableCollection<ActiveProtocolItemViewModel>();
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            OnScannedAnimalNotFoundCommand = new MvxAsyncCommand(OnScannedAnimalNotFoundCommandExecuteAsync);
            soundsToReproduce = new List<HospitalListSounds>();
        }

        /// <summary>
        /// Leaves the screen with no current worklist animal and PenDialogDisplayed set on the
        /// parent.
        /// </summary>
        private async Task OnScannedAnimalNotFoundCommandExecuteAsync()
        {
            NavigationService.CurrentWorlistAnimal = null;
            WorklistAnimalsViewModel.PenDialogDisplayed = true;
            await NavigationService.Navigation.Close(this);
        }

        public event EventHandler ScannedAnimalNotFound;

        public IMvxAsyncCommand BackCommand { get; }

        public ICommand GoToHelpDocumentationCommand { get; }

        public IMvxAsyncCommand OnScannedAnimalNotFoundCommand { get; }

        public IMvxAsyncCommand ToggleRfidCommand { get; }

        public WorklistAnimalsViewModel WorklistAnimalsViewModel { get; private set; }

        public int ActiveList { get; set; }

        public MorpheusObservableCollection<ActiveProtocolItemViewModel> Protocols { get; set; }

        /// <summary>
        /// The Status handler is attached only if an animal is selected at this point; an animal
        /// selected later is not watched.
        /// </summary>
        public override void Prepare(WorklistAnimalsViewModel parameter)
        {
            WorklistAnimalsViewModel = parameter;

            if (WorklistAnimalsViewModel.SelectedAnimal != null)
                WorklistAnimalsViewModel.SelectedAnimal.PropertyChanged += WorklistAnimalsViewModel_PropertyChanged;
        }

        private void WorklistAnimalsViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // nameof yields just "Status", so a Status change on the selected animal refreshes
            // every binding here.
            if (e.PropertyName == nameof(WorklistAnimalsViewModel.SelectedAnimal.Status))
                RaiseAllPropertiesChanged();
        }
        public override async Task Initialize()
        {
            await base.Initialize();
            // Falls back to dairy id 0 when there is no current dairy summary.
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? default(uint));
        }

        public event EventHandler UpdateQueue;

        public CowViewModel Cow
        {
            get => _cow;
            set
            {
                _cow = value;
                RaisePropertyChanged(nameof(Cow));
            }
        }

        public bool HasMilkWithhold
        {
            get => _hasMilkWithhold;
            set
            {
                _hasMilkWithhold = value;
                RaisePropertyChanged(nameof(HasMilkWithhold));
            }
        }

        public bool HasMeatWithhold
        {
            get => _hasMeatWithhold;
            set
            {
                _hasMeatWithhold = value;
                RaisePropertyChanged(nameof(HasMeatWithhold));
            }
        }
        public bool ShowProtocols => Protocols.Count > 0;

        public string BeefWithdrawalDate
        {
            get => _beefWithdrawalDate;
            set
            {
                // Example: null or "" is stored as "-", while "03/14" is stored unchanged.
                _beefWithdrawalDate = !string.IsNullOrEmpty(value) ? value : _hyphen;
                RaisePropertyChanged(nameof(BeefWithdrawalDate));
            }
        }

        public string MilkWithdrawalDate
        {
            get => _milkWithdrawalDate;
            set
            {
                _milkWithdrawalDate = !string.IsNullOrEmpty(value) ? value : _hyphen;
                RaisePropertyChanged(nameof(MilkWithdrawalDate));
            }
        }

        /// <summary>
        /// Subscribes to scans only with write access; removing the handler before adding it keeps
        /// repeated appearances from subscribing twice.
        /// </summary>
        public override async void ViewAppearing()
        {
            if (WorklistAnimalsViewModel.HasWriteAccess)
            {
                _bluetoothHelper.Scanned -= OnScanReceivedAsync;
                _bluetoothHelper.Scanned += OnScanReceivedAsync;
            }
            if (NavigationService.MarkAsDone)
            {
                await WorklistAnimalsViewModel.MarkAnimalDoneCommand.ExecuteAsync();
                // Reset after the command runs, so the pending mark-as-done is applied once.
                NavigationService.MarkAsDone = false;
            }

            await WorklistAnimalsViewModel.CheckAddEventAsync();
            // nameof gives only the last member name, e.g. "SelectedAnimal", raised on this view
            // model.
            await RaisePropertyChanged(nameof(WorklistAnimalsViewModel.SelectedAnimal));
            await RaisePropertyChanged(nameof(WorklistAnimalsViewModel.AddedEvents));
            await RaisePropertyChanged(nameof(WorklistAnimalsViewModel.ShowEventList));

            base.ViewAppearing();
        }

        public async Task RefreshCowInformation()
        {
            try
            {
                //get cow information
                var cow = await WorklistAnimalsViewModel?.GetCowFromHerdService();

                if (cow != null)
                {
                    Cow = new CowViewModel(cow, _herdService);
                    NavigationService.CurrentCow = Cow;
                    // A null cow or date makes the comparison null, which is not greater than 0,
                    // so the flag is false.
                    HasMilkWithhold = Cow?.Cow?.MilkWithdrawalDate?.CompareTo(DefaultAlertComparisonDate) > 0;
                    HasMeatWithhold = Cow?.Cow?.BeefWithdrawalDate?.CompareTo(DefaultAlertComparisonDate) > 0;
                    BeefWithdrawalDate = Cow?.Cow?.BeefWithdrawalDate.ToString(UserViewModel.ShortDateFormat);
                    MilkWithdrawalDate = Cow?.Cow?.MilkWithdrawalDate.ToString(UserViewModel.ShortDateFormat);

                    // Must follow setting Cow, since it reads Cow.Cow for dairy, lactation and
                    // withdrawal dates and fills soundsToReproduce for the sound step below.
                    await LoadActiveProtocols();
                    // Waits 200 ms before any sound, and 800 ms in total on iOS.
                    await Task.Delay(200);

                    if (DeviceInfo.Platform == DevicePlatform.iOS)
                        await Task.Delay(600);

                    // Example: with no earlier cow, showSound is true; if the earlier cow had the
                    // same display number, it is false and no sound plays.
                    var showSound = currentAnimal == null || (currentAnimal != null && !Cow.DisplayCowNumber.Equals(currentAnimal.DisplayCowNumber));
                    var showAssignationDialog = false;
                    // Sounds play for a new cow unless the parent's pen dialog flag is set after
                    // the first appearance.
                    if ((WorklistAnimalsViewModel?.PenDialogDisplayed != true || !_alreadyAppeared) && showSound)
                    {
                        showAssignationDialog = false;
                        // An animal with no status, or ChangeStatus.None, still needs work; any
                        // other status counts as done.
                        var isNeeded = WorklistAnimalsViewModel?.SelectedAnimal?.Status == null || WorklistAnimalsViewModel?.SelectedAnimal?.Status == ChangeStatus.None;
                        if (isNeeded)
                        {
                            // A positive result from the parent's needed-cow sound sets
                            // itemsSoundsPlayed below, which suppresses the plain needed sound,
                            // after a 1500 ms pause.
                            showAssignationDialog = await WorklistAnimalsViewModel?.PlayNeededCowSound() > 0;
                        }
                        if (showAssignationDialog)
                        {
                            await Task.Delay(1500);
                        }

                        PlayHospitalListSounds(isNeeded, showAssignationDialog);
                        currentAnimal = Cow;
                    }
                }

                await RaisePropertyChanged(nameof(WorklistAnimalsViewModel));
                await RaisePropertyChanged(nameof(BeefWithdrawalDate));
                await RaisePropertyChanged(nameof(MilkWithdrawalDate));
                await RaisePropertyChanged(nameof(HasMeatWithhold));
                await RaisePropertyChanged(nameof(HasMilkWithhold));
            }
            catch (Exception ex)
            {
                DiagnosticsHelper.Instance?.ProcessException(ex);
            }
        }
        public override async void ViewAppeared()
        {

            // Raised before loading, so listeners update their queue before the pen dialog
            // handling below.
            UpdateQueue?.Invoke(this, EventArgs.Empty);
            // Nothing else loads the animal and its protocols for this screen; loaded before the
            // pen dialog's flag is cleared below, which its sounds read.
            await RefreshCowInformation();

            // Runs only when returning with the pen dialog flag set after an earlier appearance;
            // the flag is cleared so this happens once.
            if (WorklistAnimalsViewModel.PenDialogDisplayed && _alreadyAppeared)
            {
                WorklistAnimalsViewModel.PenDialogDisplayed = false;
                if (WorklistAnimalsViewModel.WorklistPen.PenCorrection == PenCorrectionOption.Move)
                {
                    // Not awaited: the pen correction is queued in the background while the rest
                    // of this method goes on.
                    Task.Run(async () =>
               {
                   await _batchEntryService.QueuePenCorrectionAsync(WorklistAnimalsViewModel.PenCorrectionCow);
               });
                    // With no selected animal, ScannedAnimalNotFound is raised and the method
                    // returns before base.ViewAppeared.
                    if (WorklistAnimalsViewModel.SelectedAnimal == null)
                    {
                        ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                        return;
                    }

                    if (WorklistAnimalsViewModel.SelectedAnimal != null)
                    {
                        var originalPenNumber = WorklistAnimalsViewModel.SelectedAnimal.WorklistCow.PenNumber;
                        // CurrentPenNumber must be integer text such as "12", which becomes 12;
                        // int.Parse throws on other text.
                        WorklistAnimalsViewModel.SelectedAnimal.WorklistCow.PenNumber = int.Parse(WorklistAnimalsViewModel.CurrentPenNumber);

                        // This if has no braces, so it covers only the pen-number update;
                        // UpdateWorklistCowAsync below runs for every status.
                        if (WorklistAnimalsViewModel.SelectedAnimal.Status != null)

                            await _worklistService.UpdatePenNumberOnChangeAsync(WorklistAnimalsViewModel.SelectedAnimal.WorklistCow.DairyCowId,
                            NavigationService.CurrentUser.User.Id, NavigationService.CurrentDairySummary.Id, NavigationService.CurrentList.Id,
                            WorklistAnimalsViewModel.GetPenId(WorklistAnimalsViewModel.SelectedAnimal.WorklistCow.PenNumber),
                            WorklistAnimalsViewModel.SelectedAnimal.WorklistCow.PenNumber);

                        await _worklistService.UpdateWorklistCowAsync(WorklistAnimalsViewModel.SelectedAnimal.WorklistCow,
                            NavigationService.CurrentDairySummary.Id, NavigationService.CurrentList.Id);

                        // The animal is added to the current pen's list and removed from its
                        // original pen's list by cow number.
                        WorklistAnimalsViewModel.WorklistPen.Animals.Add(WorklistAnimalsViewModel.SelectedAnimal);
                        WorklistAnimalsViewModel.RemoveAnimalFromPenList(originalPenNumber,
                            WorklistAnimalsViewModel.SelectedAnimal.CowNumber);

                        WorklistAnimalsViewModel.PenCorrectionVetlistMoveAction();
                        WorklistAnimalsViewModel.SelectedAnimal.IsSelected = true;
                        await RaisePropertyChanged(nameof(WorklistAnimalsViewModel.SelectedAnimal));
                    }
                }

                if (WorklistAnimalsViewModel.WorklistPen.PenCorrection == PenCorrectionOption.Cancel
                    || WorklistAnimalsViewModel.WorklistPen.PenCorrection == PenCorrectionOption.MoveNone)
                {
                    // With Cancel or MoveNone, an animal without a status is reselected; a missing
                    // animal raises ScannedAnimalNotFound and returns; an animal with a status is
                    // left unchanged.
                    if (WorklistAnimalsViewModel.SelectedAnimal != null && WorklistAnimalsViewModel.SelectedAnimal.Status == null)
                    {
                        WorklistAnimalsViewModel.SelectedAnimal.IsSelected = true;
                        RaisePropertyChanged(nameof(WorklistAnimalsViewModel.SelectedAnimal));
                    }
                    else
                    {
                        if (WorklistAnimalsViewModel.SelectedAnimal == null)
                        {
                            ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                            return;
                        }
                    }
                }
            }

            _alreadyAppeared = true;
            base.ViewAppeared();
        }

        public override void ViewDisappeared()
        {
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            // Not awaited: scannable items refresh in the background after the scan handler is
            // removed.
            Task.Run(async () =>
            {
                await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? default(uint));
            });
            base.ViewDisappeared();
        }

        public WorklistAnimalViewModel ScannedAnimal
        {

            get => _scannedAnimal;

            set
            {
                _scannedAnimal = value;
                RaisePropertyChanged(nameof(ScannedAnimal));
            }
        }

        /// <summary>
        /// Reads the navigation service each time; the constructor set it to false.
        /// </summary>
        public bool RetainScannerStatus => NavigationService.RetainScannerStatus;

        private async Task BackCommandExecuteAsync()
        {
            WorklistAnimalsViewModel.HospitalModalDisplayed = false;
            WorklistAnimalsViewModel.PenDialogDisplayed = false;
            // SelectedAnimal is dereferenced here, so an animal must be selected when back is
            // pressed.
            WorklistAnimalsViewModel.SelectedAnimal.IsSelected = false;
            // -1 is stored as the parent's selected cow number along with the cleared flags above.
            WorklistAnimalsViewModel.SelectedCowNumber = -1;
            NavigationService.CurrentWorlistAnimal = null;
            await NavigationService.Navigation.Close(this);
        }

        private async Task OnScanReceivedAsync(object sender, string electronicId)
        {
            // Characters matching TrimPattern are stripped before lookup, but the raw electronicId
            // is what gets forwarded to the parent.
            var cleanElectrinicId = System.Text.RegularExpressions.Regex.Replace(electronicId, TrimPattern, string.Empty);

            var deviceCowId = await _herdService.FetchCowIdByElectronicIdAsync(cleanElectrinicId, NavigationService.CurrentDairySummary.Id,
                NavigationService.DairyScannableIdsItems);

            // A null result means the tag is not on this worklist, so the care package is searched
            // next.
            var worklistCow = await WorklistAnimalsViewModel.GetCowByEid(cleanElectrinicId, deviceCowId);

            if (worklistCow == null)
            {
                var cow = await WorklistAnimalsViewModel.GetCowFromCarePkg(cleanElectrinicId);
                if (cow != null)
                {
                    // Result blocks until the pending pen correction lookup completes.
                    var penCorrection = _batchEntryService.GetPenCorrectionCowAsync(cow.Id);
                    // Compares the pending correction's pen if one exists, otherwise the cow's own
                    // pen. Example: cow in pen 3, worklist pen 5, no correction opens the dialog;
                    // a correction to pen 5 instead raises ScannedAnimalNotFound.
                    if ((penCorrection.Result == null && cow.Pen.PenNumber != WorklistAnimalsViewModel.WorklistPen.PenNumber)
                        || (penCorrection.Result != null && penCorrection.Result.PenNumber != WorklistAnimalsViewModel.WorklistPen.PenNumber))
                    {
                        // With MoveNone, a cow in another pen opens no dialog and is reported as
                        // not found.
                        if (WorklistAnimalsViewModel?.WorklistPen?.PenCorrection
                        != PenCorrectionOption.MoveNone)
                        {
                            _soundHelper.PlayWrongPenSound();
                            WorklistAnimalsViewModel.CowNumberNotFound = cow?.CowNumber.ToString() ?? string.Empty;
                            WorklistAnimalsViewModel.DairyCowId = cow?.Id;
                            await WorklistAnimalsViewModel.ShowPenCorrectionDialog(cow);
                            // Clears both scanned and selected animals on the parent after the
                            // dialog, then returns without forwarding the scan.
                            WorklistAnimalsViewModel.ScannedAnimal = WorklistAnimalsViewModel.SelectedAnimal = null;
                            return;
                        }
                    }

                    penCorrection = null;
                }
                // Raised when the tag matches neither the worklist nor a care package cow, or when
                // the pen check above opens no dialog.
                ScannedAnimalNotFound?.Invoke(this, EventArgs.Empty);
                cow = null;
            }
            // Every scan that reaches here is forwarded after 150 ms without being awaited,
            // including ones just reported as not found.
            await Task.Delay(150);
            WorklistAnimalsViewModel?.OnScanReceivedAsync(sender, electronicId);
        }

        private async Task LoadActiveProtocols()
        {
            Protocols.Clear();
            List<int> eventCodes = new List<int>();

            // RunSafe's result is cast to List<ProtocolDefinition> and passed into the
            // active-protocol query below.
            var protocolDefinitions = (List<ProtocolDefinition>)await this.RunSafe(() => _protocolService.GetProtocolsAsync(Cow.Cow.DairyId));
            var eventDefinitions = NavigationService.CurrentWorlistAnimal?.EventsDefinitions;

            // Without event definitions, the protocol list stays empty and the sound set
            // is cleared.
            if (eventDefinitions == null)
            {
                soundsToReproduce = new List<HospitalListSounds>();
                await RaisePropertyChanged(nameof(ShowProtocols));
                await RaisePropertyChanged(nameof(Protocols));
                return;
            }

            foreach (var eventDefinition in eventDefinitions)
                eventCodes?.Add(eventDefinition.EventCode);

            var protocolsListViewModels = new List<ActiveProtocolItemViewModel>();
            // Active protocols depend on the cow's lactation and both withdrawal dates as well as
            // the dairy's definitions.
            var protocolsList = await this.RunSafe(() => _protocolService.GetActiveProtocols(Cow.Cow.DairyId, Cow.Cow.Id, Cow.Cow.CurrentLactation,
                                Cow.Cow.MilkWithdrawalDate, Cow.Cow.BeefWithdrawalDate, protocolDefinitions));

            foreach (var protocolItem in protocolsList)
                protocolsListViewModels.Add(new ActiveProtocolItemViewModel(NavigationService, protocolItem));

            // Distinct sounds across all protocols, in first-seen order. Example: protocol A plays
            // X and Y, B plays Y and Z, giving X, Y, Z.
            soundsToReproduce = new List<HospitalListSounds>();

            foreach (var protocol in protocolsListViewModels)
            {
                foreach (var sound in protocol.SoundsToReproduce)
                {
                    if (!soundsToReproduce.Contains(sound))
                        soundsToReproduce.Add(sound);
                }
            }

            Protocols.ReplaceWith(protocolsListViewModels);
            // Raised after ReplaceWith, because ShowProtocols is computed from Protocols.Count.
            await RaisePropertyChanged(nameof(ShowProtocols));
            await RaisePropertyChanged(nameof(Protocols));
        }

        /// <summary>
        /// A done animal plays the done sound. A needed animal plays its protocol sounds through
        /// the parent if any exist, otherwise the needed sound unless itemsSoundsPlayed is true, in
        /// which case nothing plays.
        /// </summary>
        private void PlayHospitalListSounds(bool isNeeded, bool itemsSoundsPlayed = false)
        {
            if (!isNeeded)
            {
                _soundHelper.PlayDoneCowSound();
                return;
            }
            if (soundsToReproduce != null && soundsToReproduce.Count > 0 && isNeeded)
            {
                WorklistAnimalsViewModel.PlayHospitalProtocolsSound(soundsToReproduce);
                return;
            }
            if (!itemsSoundsPlayed && soundsToReproduce.Count == 0 && isNeeded)
            {
                _soundHelper.PlayNeededCowSound();
                return;
            }
        }
    }
}
