/*
 * Drives a batch entry screen where one event type is recorded for many cows at a time. Prepare
 * stores the event definition and rebuilds Events from the changes the batch entry service already
 * holds, sorted by descending Id. Cows are added in three ways: by RFID scan, by returning from
 * cow search with NavigationService.FemaleSelected set, or after a tag assignment flow. Each added
 * cow goes through event rule validation, with a warning dialog the user may accept, and then
 * becomes a new entry that copies carried-over values from the newest entry before it is queued
 * and inserted at the top. Refresh recounts entries and pending ones, which drives the process
 * label and button, and ProcessChangesCommand hands the whole view model to the injected event
 * action. NavigationService.BlockedScanning and _lock serialize scans.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Api.Client;
using Dranovex.Api.Shared.Models;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models;
using Dranovex.Models.Herd;
using Xamarin.Essentials;
using ChangeStatus = Dranovex.Mobile.Data.Entities.ChangeStatus;

#endregion

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    /// <summary>
    /// The generic argument is the event definition handed to Prepare, and the code below expects
    /// it to be set before any entry is built or loaded.
    /// </summary>
    public class EventEntryViewModel : BaseViewModel<EventEntryItemViewModel>
    {
        /// <summary>
        /// Raised by the single-entry undo just before that entry is removed from Events.
        /// </summary>
        public event EventHandler ItemRemoved;
        private readonly IBluetoothHelper _bluetoothHelper;
        private readonly ISoundHelper _soundHelper;
        private readonly INotificationHelper _notificationHelper;
        private readonly IBatchEntryService _batchEntryService;
        private readonly IHerdService _herdService;
        private readonly IEventRuleParams _eventRuleParams;
        private readonly IEventRulesHelper _eventRulesHelper;
        private readonly INetworkHelper _networkHelper;

        /// <summary>
        /// Mirrors Events.Count; both Refresh and the single-entry undo keep it in step.
        /// </summary>
        private int _femalesAddedNumber;
        /// <summary>
        /// Processes the whole batch; its PostExecuteArgs is set in the constructor so that Events
        /// is reloaded after it runs.
        /// </summary>
        private IUserAction<EventEntryViewModel> _eventAction;
        private bool _alreadyAppeared;

        private bool _showEmptyState;
        private bool _hasChangesToBeProcessed;
        private string _processChangesLabel;
        private bool _switchChecked;
        private int _toBeProcessedCount;
        /// <summary>
        /// Completion flag shared between the scan handler and the add path. Every path that adds
        /// or rejects a cow sets it to true.
        /// </summary>
        private bool _eventAlreadyAdded;
        private BatchEntryHelper _batchEntryHelper;

        /// <summary>
        /// True while a dialog opened by this view model is awaited, so unknown-tag scans return
        /// early instead of opening a second dialog.
        /// </summary>
        private bool _modalDisplayed = false;

        /// <summary>
        /// Only wires helpers, commands and handlers; no entries exist until Prepare loads them.
        /// </summary>
        public EventEntryViewModel(IMorpheusNavigationService navigationService, IUserAction<EventItemChangeViewModel> undoDoneAction,
                                   ISoundHelper soundHelper, INetworkHelper networkHelper,
                                   IBatchEntryService batchEntryService, IBluetoothHelper bluetoothHelper,
                                   IHerdService herdService, INotificationHelper notificationHelper, IUserAction<EventEntryViewModel> eventAction,
                                   IEventRuleParams eventRuleParams, IEventRulesHelper eventRulesHelper, BatchEntryHelper batchEntryHelper)
        {
            NavigationService = navigationService;
            APIClientService = _herdService = herdService;
            _bluetoothHelper = bluetoothHelper;
            // Removing before adding keeps this instance's handler attached at most once to the
            // shared helper.
            _bluetoothHelper.DeviceStatusChanged -= OnDeviceStatusChanged;
            _bluetoothHelper.DeviceStatusChanged += OnDeviceStatusChanged;
            NavigationService.RetainScannerStatus = false;
            _notificationHelper = notificationHelper;
            _soundHelper = soundHelper;
            _networkHelper = networkHelper;
            _eventAction = eventAction;
            // After the batch action executes, the overload that takes an EventEntryViewModel runs
            // and reloads Events from the service.
            _eventAction.PostExecuteArgs = new MvxAsyncCommand<EventEntryViewModel>(UndoDoneCommandExecuteAsync);
            _eventRuleParams = eventRuleParams;
            _eventRulesHelper = eventRulesHelper;
            _batchEntryHelper = batchEntryHelper;
            _batchEntryService = batchEntryService;
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            ProcessChangesCommand = new MvxAsyncCommand(ProcessChangesCommandAsync);
            AddFemaleCommand = new MvxAsyncCommand(AddFemaleCommandAsync);
            Events = new MorpheusObservableCollection<EventItemChangeViewModel>();
            UndoDoneAction = undoDoneAction;
            ToggleRfidCommand = new MvxAsyncCommand(ToggleRfidCommandExecuteAsync);
            // Undoing a single entry calls the overload that takes an EventItemChangeViewModel,
            // which removes only that entry locally.
            UndoDoneAction.PostExecuteArgs = new MvxAsyncCommand<EventItemChangeViewModel>(UndoDoneCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
            // Shared by the scan handler's gate and Refresh.
            _lock = new object();
            // Going through the property also sets HasChangesToBeProcessed to false and formats
            // ProcessChangesLabel with 0.
            ToBeProcessedCount = 0;
        }

        #region Public Properties

        public EventEntryItemViewModel EventDefinition { get; set; }
        public IMvxAsyncCommand BackCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }
        public bool RetainScannerStatus => NavigationService.RetainScannerStatus;
        public IMvxAsyncCommand ToggleRfidCommand { get; }
        public MvxObservableCollection<EventItemChangeViewModel> Events { get; }
        public IMvxAsyncCommand ProcessChangesCommand { get; }
        public IUserAction<EventItemChangeViewModel> UndoDoneAction { get; }
        public IMvxAsyncCommand AddFemaleCommand { get; }
        public CowViewModel SelectedFemale { get; set; }

        public int FemalesAddedNumber
        {
            get => _femalesAddedNumber;
            set
            {
                _femalesAddedNumber = value;
                RaisePropertyChanged(() => FemalesAddedNumber);
            }
        }

        public bool ShowEmptyState
        {
            get => _showEmptyState;
            set
            {
                _showEmptyState = value;
                RaisePropertyChanged(() => ShowEmptyState);
            }
        }

        public bool HasChangesToBeProcessed
        {
            get => _hasChangesToBeProcessed;
            set
            {
                _hasChangesToBeProcessed = value;
                RaisePropertyChanged(() => HasChangesToBeProcessed);
            }
        }

        public string ProcessChangesLabel
        {
            get => _processChangesLabel;
            set
            {
                _processChangesLabel = value;
                RaisePropertyChanged(() => ProcessChangesLabel);
            }
        }

        /// <summary>
        /// The setter cascades: the button flag and the label always follow the count, so callers
        /// set only this value.
        /// </summary>
        public int ToBeProcessedCount
        {
            get => _toBeProcessedCount;
            set
            {
                _toBeProcessedCount = value;
                RaisePropertyChanged(() => ToBeProcessedCount);
                HasChangesToBeProcessed = _toBeProcessedCount > 0;
                // For example, a count of 3 puts 3 into the localized format string, and
                // HasChangesToBeProcessed becomes true.
                ProcessChangesLabel = string.Format(LocalizedResources.Event_Entry_Bred_Females_To_Process, ToBeProcessedCount);
            }
        }

        public bool SwitchChecked
        {
            get => _switchChecked;
            set
            {
                _switchChecked = value;
                RaisePropertyChanged(() => SwitchChecked);
            }
        }

        /// <summary>
        /// Formats DateEvent with the user's short date format; DateEvent's getter reads the
        /// current time at each call.
        /// </summary>
        public string DateEventDisplay => DateTimeOffsetExtensions.ToString(DateEvent, UserViewModel.ShortDateFormat, true);

        private DateTimeOffset _dateEvent;
        private object _lock;
        private ItemEntryCellBuilder _cellBuilder;

        public DateTimeOffset DateEvent
        {
            get => DateTimeOffset.Now;
            set
            {
                _dateEvent = value;
                RaisePropertyChanged(() => DateEvent);
            }
        }

        /// <summary>
        /// Reads EventDefinition, so it is only valid after Prepare.
        /// </summary>
        public string TitleEvent
        {
            get
            {
                return EventDefinition.EventName;
            }
        }

        public bool EventAlreadyAdded
        {
            get { return _eventAlreadyAdded; }
            set
            {
                _eventAlreadyAdded = value;
                RaisePropertyChanged(() => EventAlreadyAdded);
            }
        }

        /// <summary>
        /// Maps an on-screen entry to the record the batch entry service stores. Dairy and user
        /// come from the navigation service, and ReadyToProcess and ProtocolNumber start as false
        /// and 0. CowLactation is read from SelectedFemale, so BuildEventChange must have set it
        /// first.
        /// </summary>
        private EventChangeData GetEventChange(EventItemChangeViewModel eventEntry)
        {
            return new EventChangeData
            {
                EventIndex = eventEntry.Index,
                DairyCowId = eventEntry.DairyCowId,
                DisplayId = eventEntry.DisplayIdentityNumber,
                DairyId = NavigationService.CurrentDairy.Model.Id,
                UserId = NavigationService.CurrentUser.User.Id,
                EventCode = (int)EventDefinition.EventCode,
                Items = eventEntry.Items,
                Status = ChangeStatus.Valid,
                EmbryoId = eventEntry.EmbryoId,
                ReadyToProcess = false,
                ProtocolNumber = 0,
                StandardEventCode = EventDefinition.StandardEventCode,
                DryDate = eventEntry.DryDate,
                CowLactation = SelectedFemale.Cow.CurrentLactation
            };
        }

        /// <summary>
        /// Handles one RFID scan at a time. The lock makes the check and set of BlockedScanning one
        /// step, so two scan events arriving together cannot both get through. The finally block
        /// clears the block and sets EventAlreadyAdded for the scan that set the block, including
        /// on early returns and exceptions.
        /// </summary>
        private async Task OnScanReceivedAsync(object sender, string electronicId)
        {
            // Stays false for a scan that is discarded at the gate, so that call's finally block
            // leaves the running scan's block in place.
            var scanAcquired = false;
            try
            {
                lock (_lock)
                {
                    if (NavigationService.BlockedScanning) return; // Discard all scans from scanner while one is being processed
                    // Resets the completion flag so the wait below only sees the signal raised for
                    // this scan.
                    EventAlreadyAdded = false;
                    NavigationService.BlockedScanning = true;
                    scanAcquired = true;
                }

                // Strips every match of TrimPattern from the raw reading before the lookup.
                var scannedEID = Regex.Replace(electronicId, TrimPattern, string.Empty);

                // A returned id of 0 is treated as no matching cow and leads to the assign dialog
                // branch.
                var cowId = await _herdService.FetchCowIdByElectronicIdAsync(scannedEID, NavigationService.CurrentDairySummary.Id,
                    NavigationService.DairyScannableIdsItems);
                if (cowId != 0)
                {
                    // A cow already in the batch is ignored without any sound or dialog; the
                    // finally block still releases the block.
                    if (Events.Any(e => e.DairyCowId == cowId)) return;
                    var cow = await _herdService.FetchCowAsync(NavigationService.CurrentDairy.Model.Id, cowId);
                    // Resets the new cow number in the shared rule parameters before the rules
                    // run.
                    _eventRuleParams.NewCowNumber = BatchEntryHelper.DefaultCowNumber;

                    // Every normal return from EvaluateRuleAndAddSelectedCow has already set
                    // EventAlreadyAdded, so the loop below ends at once in those cases.
                    await EvaluateRuleAndAddSelectedCow(cow);

                    while(!EventAlreadyAdded)
                    {
                    }
                    // Holds the block for one more second so that repeated reads of the same tag
                    // in that time are discarded.
                    await Task.Delay(1000);
                }
                else
                {
                    // A dialog from this view is already open, so the unknown tag is dropped.
                    if (_modalDisplayed) return;

                    // Assigning is offered only when there are selectable items. If the list is
                    // null, the comparison with 0 is false and the single-button Ignore variant is
                    // shown.
                    var showAssingRFIDDialog = NavigationService.DairySelectableItemsToShow?.Count > 0;
                    _soundHelper.PlayNoMatchFoundForRFIDSound();
                    var dialogParameters = new MorpheusDialogParameters
                    {
                        Title = string.Format(LocalizedResources.RfId_NoMatchFoundTitle, scannedEID),
                        Description = showAssingRFIDDialog
                            ? string.Format(LocalizedResources.RfId_NoMatchFoundMessage, scannedEID)
                            : LocalizedResources.RfId_NoAssignableItemsMessage,
                        PrimaryActionText = showAssingRFIDDialog ? LocalizedResources.Misc_Ignore.ToUpper() : string.Empty,
                        SecondaryActionText = showAssingRFIDDialog ? LocalizedResources.Misc_Assign.ToUpper() : LocalizedResources.Misc_Ignore.ToUpper(),
                        PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
                    };
                    // Set around the await so other unknown-tag scans return at the check above
                    // while the dialog is open.
                    _modalDisplayed = true;
                    // In the no-assign variant the secondary button means Ignore, which is why the
                    // assign branch also checks showAssingRFIDDialog.
                    var assignConfirmed = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters)
                        == MorpheusDialogViewModel.UserAction.SecondaryAction;
                    _modalDisplayed = false;
                    if (assignConfirmed && showAssingRFIDDialog)
                    {
                        // These flags make search and tag assignment come back with
                        // EventEntryFlow, which RunFlowAfterTagAssignment turns into a rule check
                        // for the cow.
                        NavigationService.RunFlowForAssignTag = true;
                        NavigationService.ElectronicId = scannedEID;
                        NavigationService.FlowToRunAfterTagAssignment = TagAssignationEvent.EventEntryFlow;
                        await NavigationService.Navigation.Navigate<CowSearchViewModel, object>(this);
                    }
                }
            }
            finally
            {
                // Also runs on early returns and exceptions, so the scanner is never left blocked
                // by the scan that took the block.
                if (scanAcquired)
                {
                    EventAlreadyAdded = true;
                    NavigationService.BlockedScanning = false;
                }
            }
        }

        /// <summary>
        /// Validates this event for the cow. A result that is ReadyToProcess adds the cow without a
        /// dialog; otherwise the user must choose the primary action in the warning dialog. A
        /// declined cow only sets the completion flag.
        /// </summary>
        private async Task EvaluateRuleAndAddSelectedCow(Cow cow)
        {
            var ruleResult = EventRuleCheckContext.Validate(EventDefinition.EventCode, cow, _eventRuleParams);
            // Fills the identity that the warning text shows for the animal.
            ruleResult.AnimalId = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id));
            // Short-circuit evaluation means the dialog is shown only when the rules did not pass
            // outright.
            var result = ruleResult.ReadyToProcess || await ShowEventEntryWarning(ruleResult);
            if (result) await AddSelectedCow(cow);
            else EventAlreadyAdded = true;
        }

        /// <summary>
        /// Hands the cow over through FemaleSelected, the same field that cow search sets, so both
        /// routes share CheckAddFemaleAsync.
        /// </summary>
        private async Task AddSelectedCow(Cow cow)
        {
            NavigationService.FemaleSelected = new CowViewModel(cow, _herdService);
            await CheckAddFemaleAsync();
            Refresh();
        }

        /// <summary>
        /// Returns true only when the user picks the primary action; any other returned action
        /// counts as declined.
        /// </summary>
        private async Task<bool> ShowEventEntryWarning(EventChangeResult ruleResult)
        {
            _modalDisplayed = true;
            EventSanityCheckDialogParameters dialogParameters =   new EventSanityCheckDialogParameters(ruleResult, NavigationService, _eventRulesHelper);

            var result = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters) ==
                         MorpheusDialogViewModel.UserAction.PrimaryAction;
            _modalDisplayed = false;
            return result;
        }

        /// <summary>
        /// Does nothing when no cow is selected. It is reached from AddSelectedCow and from
        /// ViewAppearing, which picks up a cow chosen in search.
        /// </summary>
        private async Task CheckAddFemaleAsync()
        {
            if (NavigationService.FemaleSelected != null)
            {
                // Events is kept newest first (loaded in descending Id order, new entries inserted
                // at 0), so this is the most recent entry. It serves as the template for
                // carried-over values and is null for the first entry.
                var lastItemEntryChange = Events.FirstOrDefault();
                var addAnimal = await CanBeAdded(lastItemEntryChange);

                if (!addAnimal)
                {
                    EventAlreadyAdded = true;
                    return;
                }

                var eventItem = BuildEventChange(lastItemEntryChange);

                if (addAnimal)
                {
                    NavigationService.FirebaseTracker.AddLog($"{nameof(EventEntryViewModel)} - Add EventChange - EventCode: {eventItem.EventCode} - DairyCowId: {eventItem.DairyCowId}", PriorityLevel.Trace, Tags.Trace);
                    NavigationService.CurrentEvent = eventItem;
                    // The protocol check runs and the entry is shown only when the service accepts
                    // the queued record. Otherwise the entry is not listed, though it stays as
                    // NavigationService.CurrentEvent.
                    if (_batchEntryService.QueueBredEventChange(GetEventChange(eventItem)))
                    {
                        _batchEntryHelper.CheckProtocol(EventDefinition.Protocols);
                        Events.Insert(0, eventItem);
                    }

                    // After a 500 ms pause the entry's status update starts on the thread pool
                    // without being awaited, and the completion flag is then raised.
                    await Task.Delay(500);
                    Task.Run(() => eventItem.UpdateEntryStatus());
                    EventAlreadyAdded = true;
                }
            }
        }

        /// <summary>
        /// Applies an extra MOVE rule when the template entry carries a Ration item and this event
        /// is not DRY. The pen flags are set on the shared rule parameters only for that check and
        /// cleared afterwards, so later validations do not see them.
        /// </summary>
        private async Task<bool> CanBeAdded(EventItemChangeViewModel lastItemEntryChange)
        {
            var addAnimal = true;

            // For the first entry the template is null, the item is null, and the cow is allowed
            // without this check.
            var item = lastItemEntryChange?.Items?.FirstOrDefault(x => x.ItemNumber == (int)StandardItemNumber.Ration);

            if (item != null && EventDefinition.EventCode != StandardEventCode.DRY)
            {
                // A ration value of "12" looks up pen 12. A non-numeric value becomes
                // ulong.MaxValue, and when no pen matches, both flags below become false.
                var pen = _batchEntryService.GetPens().FirstOrDefault(p => p.PenNumber == TryGetUlong(item.Value));

                _eventRuleParams.IsMilkingPen = pen?.IsMilkingPen ?? false;
                _eventRuleParams.IsDryPen = pen?.IsDryPen ?? false;
                // Fetches the cow again for the selected id, so the MOVE rule sees the service's
                // current data.
                var cow = await _herdService.FetchCowAsync(NavigationService.CurrentDairy.Model.Id, NavigationService.FemaleSelected.Cow.Id);
                var ruleResult = EventRuleCheckContext.Validate(StandardEventCode.MOVE, cow, _eventRuleParams);
                ruleResult.AnimalId = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id));
                if (!ruleResult.ReadyToProcess)
                    addAnimal = await ShowEventEntryWarning(ruleResult);
                _eventRuleParams.IsMilkingPen = false;
                _eventRuleParams.IsDryPen = false;
            }

            return addAnimal;
        }

        /// <summary>
        /// Builds the new entry for SelectedFemale. It starts with a single EDAT item at the
        /// current UTC time, and when a template entry exists it copies cell titles and items from
        /// it, except for values specific to one animal.
        /// </summary>
        private EventItemChangeViewModel BuildEventChange(EventItemChangeViewModel lastItemEntryChange)
        {
            SelectedFemale = NavigationService.FemaleSelected;
            // If the newest entry has Index 7, the new one gets 8; with an empty list it gets 1.
            var idEvent = GetIdEvent();
            var eventItem = new EventItemChangeViewModel(NavigationService, _herdService, _batchEntryService)
            {
                Index = idEvent,
                DairyCowId = SelectedFemale.Cow.Id,
                EventCode = (int)EventDefinition.EventCode,
                EventDate = DateTimeOffset.Now,
                DisplayCowNumber = SelectedFemale.DisplayCowNumber,
                DisplayIdentityNumber = GetIdentifyValue(_herdService.GetCowFromIndex(SelectedFemale.Cow.Id)),
                CowCurrentLactation = SelectedFemale.Cow?.CurrentLactation ?? 1,
                Items = new List<ItemChangeData>
                {
                    new ItemChangeData
                    {
                        ItemNumber = (int)StandardItemNumber.EDAT,
                        EntryType = ItemEntryType.Override,
                        ValueType = ItemValueType.DateTime,
                        Value = DateTime.UtcNow
                    }
                },
                Remark = string.Empty,
                TitleEvent = TitleEvent,
                StandardEventCode = EventDefinition.EventCode,
                Protocols = EventDefinition.Protocols,
                ItemsDefinitions = EventDefinition.Items,
                EventDefinition = this.EventDefinition,
                DryDate = SelectedFemale.Cow.DryDate
            };

            // Without a template, the entry keeps only the EDAT item and the cells its own view
            // model sets up.
            if (lastItemEntryChange != null)
            {
                var metricWeightCellPos = 0;
                // Cell 0 shows the animal identity and is never copied, which is why the loop
                // starts at 1.
                eventItem.Cells[0].Title = eventItem.DisplayIdentityNumber;
                // Cells are matched by position, so eventItem.Cells must have at least as many
                // cells as the template.
                for (var i = 1; i < lastItemEntryChange.Cells.Count; i++)
                {
                    // For BORN, the calf info title is not copied but incremented from the
                    // template's tag, using the overhead CalfInfo setting as a TestDaySource. That
                    // setting falls back to 0 only when its text does not parse. The position is
                    // kept for the check after the item copy.
                    if ((int)lastItemEntryChange.Cells[i].ItemNumber == (int)StandardItemNumber.CalfInfo && eventItem.EventCode == (int)StandardEventCode.BORN)
                    {
                        var sourceTestDay = _herdService?.OverheadItems?.Items.FirstOrDefault(x => x.ItemNumber == OverheadItemNumber.CalfInfo)?.Value ?? 0;
                        metricWeightCellPos = i;
                        eventItem.Cells[i].Title = CalfInfoHelper.IncrementTag(lastItemEntryChange.Cells[i].Title,
                            (TestDaySource)(Enum.TryParse(sourceTestDay.ToString(), out TestDaySource sourceValue) ? (int)sourceValue : 0));
                    }
                    else if (lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.EDAY &&
                        lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.EDAT &&
                        lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.WEIGHT &&
                        lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.HealthIssues &&
                        lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.MetricWeight &&
                        ((lastItemEntryChange.Protocols?.Count == 0 && eventItem.Protocols?.Count == 0) ||
                          (lastItemEntryChange.Protocols?.Count > 0 && lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.Protocol &&
                           lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.Ration)) &&
                        ((eventItem.EventCode != (int)StandardEventCode.BRED) || (eventItem.EventCode == (int)StandardEventCode.BRED &&
                           lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.TECH &&
                           lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.SireRegNumber &&
                           lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.SIR1)) &&
                        ((eventItem.EventCode != (int)StandardEventCode.InseminationFlushed) || (eventItem.EventCode == (int)StandardEventCode.InseminationFlushed &&
                           lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.SireRegNumber &&
                           lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.SIR1)) &&
                        ((eventItem.EventCode != (int)StandardEventCode.ABORT) || (eventItem.EventCode == (int)StandardEventCode.ABORT &&
                           lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.GestDaysMonths &&
                           lastItemEntryChange.Cells[i].ItemNumber != StandardItemNumber.Monitor)) &&
                        ((eventItem.EventCode != (int)StandardEventCode.FlushInventory) || (eventItem.EventCode == (int)StandardEventCode.FlushInventory &&
                        lastItemEntryChange.Cells[i].ItemNumber == StandardItemNumber.EMBRYO_ID)))
                    {
                        eventItem.Cells[i].Title = lastItemEntryChange.Cells[i].Title;
                    }
                }

                // The pending-processing mark is carried over from the template.
                eventItem.ToBeProcessed = lastItemEntryChange.ToBeProcessed;

                // Uses the same filter for items, with two differences: BORN leaves CalfInfo out
                // so it can be re-added from the incremented cell below, and the protocol clause
                // checks only the template's count. A null Protocols on the template again copies
                // nothing.
                eventItem.Items.AddRange(lastItemEntryChange.Items.Where(x => x.ItemNumber != (int)StandardItemNumber.EDAY &&
                                                                              x.ItemNumber != (int)StandardItemNumber.EDAT &&
                                                                              x.ItemNumber != (int)StandardItemNumber.EDAY &&
                                                                              x.ItemNumber != (int)StandardItemNumber.WEIGHT &&
                                                                              x.ItemNumber != (int)StandardItemNumber.HealthIssues &&
                                                                              x.ItemNumber != (int)StandardItemNumber.MetricWeight &&
                                                                              ((lastItemEntryChange.Protocols?.Count == 0) ||
                                                                               (lastItemEntryChange.Protocols?.Count > 0 &&
                                                                                x.ItemNumber != (int)StandardItemNumber.Protocol &&
                                                                                x.ItemNumber != (int)StandardItemNumber.Ration)) &&
                                                                              (eventItem.EventCode != (int)StandardEventCode.BRED ||
                                                                               (eventItem.EventCode == (int)StandardEventCode.BRED &&
                                                                                x.ItemNumber != (int)StandardItemNumber.TECH &&
                                                                                x.ItemNumber != (int)StandardItemNumber.SireRegNumber &&
                                                                                x.ItemNumber != (int)StandardItemNumber.SIR1)) &&
                                                                              (eventItem.EventCode != (int)StandardEventCode.InseminationFlushed ||
                                                                               (eventItem.EventCode == (int)StandardEventCode.InseminationFlushed &&
                                                                                x.ItemNumber != (int)StandardItemNumber.SireRegNumber &&
                                                                                x.ItemNumber != (int)StandardItemNumber.SIR1)) &&
                                                                              (eventItem.EventCode != (int)StandardEventCode.ABORT ||
                                                                               (eventItem.EventCode == (int)StandardEventCode.ABORT &&
                                                                                x.ItemNumber != (int)StandardItemNumber.GestDaysMonths &&
                                                                                x.ItemNumber != (int)StandardItemNumber.Monitor)) &&
                                                                              (eventItem.EventCode != (int)StandardEventCode.BORN ||
                                                                               (eventItem.EventCode == (int)StandardEventCode.BORN &&
                                                                                x.ItemNumber != (int)StandardItemNumber.CalfInfo)) &&
                                                                              (eventItem.EventCode != (int)StandardEventCode.FlushInventory ||
                                                                               (eventItem.EventCode == (int)StandardEventCode.FlushInventory &&
                                                                                x.ItemNumber == (int)StandardItemNumber.EMBRYO_ID))).ToList());

                // Adds a CalfInfo item only when the calf info cell holds something other than its
                // default title. For example, a template still showing the default adds nothing.
                if (eventItem.EventCode == (int)StandardEventCode.BORN && metricWeightCellPos > 0 && eventItem.Cells[metricWeightCellPos].Title
                     != eventItem.Cells[metricWeightCellPos].GetDefaultTitle(true))
                {
                    eventItem.Items.Add(new ItemChangeData
                    {
                        ItemNumber = (int)StandardItemNumber.CalfInfo,
                        EntryType = ItemEntryType.Override,
                        ValueType = ItemValueType.String,
                        IsEnabled = true,
                        Value = eventItem.Cells[metricWeightCellPos].Title
                    });
                }
            }

            // Any property change on an entry triggers Refresh, so the counts and the process
            // label stay current.
            eventItem.PropertyChanged += EventItemChangeOnPropertyChanged;
            return eventItem;
        }

        /// <summary>
        /// "15" gives 15, while text that does not parse gives unchecked (ulong)(-1), which is
        /// ulong.MaxValue.
        /// </summary>
        private ulong TryGetUlong(object input)
        {
            return ulong.TryParse(input.ToString(), out var result) ? result : unchecked((ulong)(-1));
        }

        /// <summary>
        /// Passes this view model to search; the chosen cow comes back through FemaleSelected and
        /// is added in ViewAppearing.
        /// </summary>
        private async Task AddFemaleCommandAsync()
        {
            await NavigationService.Navigation.Navigate<CowSearchViewModel, object>(this);
        }

        /// <summary>
        /// Rebuilds Events from the service's records for this event code, dairy and user. It uses
        /// _cellBuilder, so Prepare must create the builder before calling it.
        /// </summary>
        private void LoadEventChanges()
        {
            Events.Clear();
            var changesChangeData = _batchEntryService.GetEventChanges((int)EventDefinition.EventCode, NavigationService.CurrentDairy.Model.Id,
                NavigationService.CurrentUser.User.Id);

            changesChangeData.ForEach(x =>
            {
                var eventItemViewModel = new EventItemChangeViewModel(NavigationService, _herdService, _batchEntryService)
                {
                    Id = x.Id,
                    Index = x.EventIndex,
                    Items = (List<ItemChangeData>)x.Items,
                    Remark = string.Empty,
                    EventCode = (int)EventDefinition.EventCode,
                    EventDate = x.EventDate,
                    EmbryoId = x.EmbryoId,
                    StandardEventCode = EventDefinition.StandardEventCode,
                    DairyCowId = x.DairyCowId,
                    TitleEvent = TitleEvent,
                    DisplayCowNumber = x.DisplayId,
                    DisplayIdentityNumber = GetIdentifyValue(_herdService.GetCowFromIndex(x.DairyCowId)),
                    Protocols = EventDefinition.Protocols,
                    CurrentProtocol = x.Protocol,
                    DryDate = x.DryDate,
                    CowCurrentLactation = x.CowLactation,
                    ItemsDefinitions = EventDefinition.Items
                };

                // Embryos of loaded FlushInventory entries are marked as used; the single-entry
                // undo releases them again.
                if (eventItemViewModel.EventCode == (int) StandardEventCode.FlushInventory) NavigationService.UsedEmbryos.Add(eventItemViewModel.EmbryoId);
                eventItemViewModel.Cells = _cellBuilder.GetPrePopulatedCellItemEntry(eventItemViewModel);

                eventItemViewModel.PropertyChanged += EventItemChangeOnPropertyChanged;
                Events.Add(eventItemViewModel);
            });

            // Descending Id puts the newest record first, which GetIdEvent and the template lookup
            // in CheckAddFemaleAsync rely on.
            Events.ReplaceWith(Events.OrderByDescending(arg => arg.Id).ToList());
        }

        private void EventItemChangeOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Takes the next index from the newest entry, so indexes grow by one per added cow within
        /// the list.
        /// </summary>
        private int GetIdEvent()
        {
            return Events.Count > 0 ? Events.First().Index + 1 : 1;
        }

        /// <summary>
        /// Drops the scanner subscription and clears the current event before closing, so no scan
        /// reaches this view after it closes.
        /// </summary>
        private async Task BackCommandExecuteAsync()
        {
            _bluetoothHelper.Unsubscription();
            NavigationService.CurrentEvent = null;
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Removes one entry and recomputes the count, empty state and embryo usage. ItemRemoved
        /// fires before the removal.
        /// </summary>
        private async Task UndoDoneCommandExecuteAsync(EventItemChangeViewModel eventItem)
        {
            await Task.Run(() =>
            {
                NavigationService.FirebaseTracker.AddLog($"{nameof(EventEntryViewModel)} - Undo Event - EventCode: {eventItem.EventCode} - DairyCowId: {eventItem.DairyCowId}", PriorityLevel.Trace, Tags.Trace);

                ItemRemoved?.Invoke(this, EventArgs.Empty);
                Events.Remove(eventItem);
                SelectedFemale = null;
                FemalesAddedNumber = Events.Count;
                ShowEmptyState = Events.Count == 0;
                NavigationService.UsedEmbryos.Remove(eventItem.EmbryoId);
                Refresh();
            });
        }

        /// <summary>
        /// Opens help in the system browser only when a connection is available; otherwise it
        /// returns without any message.
        /// </summary>
        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            if (!_networkHelper.CheckConnection())
                return;

            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation), BrowserLaunchMode.SystemPreferred);
        }

        /// <summary>
        /// Mirrors the connection state in the switch. When the toggle is enabled it stops there,
        /// because the toggle command does its own reconnect, sound and notification. Otherwise it
        /// reconnects or cancels and then notifies.
        /// </summary>
        private void OnScannerStatusChanged()
        {
            SwitchChecked = _bluetoothHelper.IsConnected;
            if (_bluetoothHelper.ToggleEnabled) return;
            if (_bluetoothHelper.IsConnected)
                _ = _bluetoothHelper.Connect(_bluetoothHelper.ConnectedDevice);
            else
                _bluetoothHelper.Cancel();
            ShowScannerNotification();
            PlayScannerSound();
        }

        private void OnDeviceStatusChanged(object sender, BluetoothEventArgs e)
        {
            OnScannerStatusChanged();
        }

        /// <summary>
        /// Picks the on or off notification from the current connection state.
        /// </summary>
        private void ShowScannerNotification()
        {
            if (_bluetoothHelper.IsConnected)
                _notificationHelper.ShowScannerOnNotification();
            if (!_bluetoothHelper.IsConnected)
                _notificationHelper.ShowScannerOffNotification();
        }

        /// <summary>
        /// Picks the on or off sound from the current connection state.
        /// </summary>
        private void PlayScannerSound()
        {
            if (_bluetoothHelper.IsConnected)
                _soundHelper.PlayScannerOn();
            if (!_bluetoothHelper.IsConnected)
                _soundHelper.PlayScannerOff();
        }

        /// <summary>
        /// Order matters: EventDefinition and the cell builder must be set before LoadEventChanges
        /// uses them.
        /// </summary>
        public override void Prepare(EventEntryItemViewModel parameter)
        {
            EventDefinition = parameter;
            _cellBuilder = new ItemEntryCellBuilder(NavigationService, _herdService, _batchEntryService);
            LoadEventChanges();
        }

        /// <summary>
        /// Refreshes scannable and assignable items for the current dairy summary, passing 0 when
        /// there is none.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
        }

        /// <summary>
        /// Starts the same refresh as Initialize on the thread pool, without waiting for it.
        /// </summary>
        public override void ViewDisappeared()
        {
            Task.Run(async () => await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0));
            base.ViewDisappeared();
        }

        /// <summary>
        /// Runs under _lock so that recounting does not interleave with the scan gate. For example,
        /// 5 entries with 2 marked give FemalesAddedNumber 5, ToBeProcessedCount 2 and a label
        /// formatted with 2. The count is set to 0 first, so the label briefly shows 0.
        /// </summary>
        private void Refresh()
        {
            lock (_lock)
            {
                if (FemalesAddedNumber != Events.Count) FemalesAddedNumber = Events.Count;

                int counter;
                ToBeProcessedCount = counter = 0;
                ShowEmptyState = Events.Count == 0;

                foreach (var eventPropertyChanged in Events)
                {
                    if (eventPropertyChanged.ToBeProcessed) ++counter;
                }

                ToBeProcessedCount = counter;
            }
        }

        /// <summary>
        /// Does nothing when no entry is marked to be processed. Changes are executed unless the
        /// action asks for confirmation and the user declines.
        /// </summary>
        private async Task ProcessChangesCommandAsync()
        {
            if (!HasChangesToBeProcessed) return;
            // ValidChanges may show a warning dialog but returns no result, so processing
            // continues once it closes.
            await ValidChanges();
            if (_eventAction.RequiresConfirmation && !await _eventAction.AskForConfirmation(this)) return;
            await _eventAction.Execute(this);
            NavigationService.FirebaseTracker.AddLog($"{nameof(EventEntryViewModel)} - EventChanges Processed", PriorityLevel.Trace, Tags.Trace);
        }

        /// <summary>
        /// Only BORN is checked. If the definition has a CalfInfo item and any entry lacks one, an
        /// MTagNotSet warning is shown; its text is built with NavigationService.CurrentCow.Cow.
        /// </summary>
        private async Task ValidChanges()
        {
            switch (EventDefinition.StandardEventCode)
            {
                case StandardEventCode.BORN:
                    if (EventDefinition.Items.Any(x => x.ItemNumber == (int)StandardItemNumber.CalfInfo))
                    {
                        if (Events.Any(x => !x.Items.Any(i => i.ItemNumber == (int)StandardItemNumber.CalfInfo)))
                        {
                            var ruleResult = new EventChangeResult(string.Empty);
                            ruleResult.Warnings.Add(DCRuleKey.MTagNotSet);

                            _modalDisplayed = true;
                            var dialogParameters = new DialogEntryParameters
                            {
                                Title = LocalizedResources.Misc_Warning,
                                Description = _eventRulesHelper.GetSanityCheckRuleMessage(ruleResult, NavigationService.CurrentCow.Cow),
                                SecondaryActionText = LocalizedResources.Credential_Continue
                            };
                            var result = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters) ==
                                         MorpheusDialogViewModel.UserAction.PrimaryAction;
                            _modalDisplayed = false;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs after the batch action and reloads the list from the service, then recounts.
        /// </summary>
        private async Task UndoDoneCommandExecuteAsync(EventEntryViewModel eventEntry)
        {
            LoadEventChanges();
            Refresh();
        }

        /// <summary>
        /// Handles only EventEntryFlow, running the rule check for the cow the navigation service
        /// holds as current on the thread pool.
        /// </summary>
        private void RunFlowAfterTagAssignment(object sender, TagAssignationEvent e)
        {
            if (e == TagAssignationEvent.EventEntryFlow) Task.Run(async () => await EvaluateRuleAndAddSelectedCow(NavigationService.CurrentCow.Cow));
        }

        /// <summary>
        /// Re-subscribes to the tag assignment flow with remove-then-add so the handler is attached
        /// once. CheckAddFemaleAsync is not awaited; it picks up a cow chosen in search. The scan
        /// handler is attached only with write access, after earlier subscriptions are dropped.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            NavigationService.RunFlowAfterTagAssignment += RunFlowAfterTagAssignment;
            CheckAddFemaleAsync();
            SwitchChecked = _bluetoothHelper.IsConnected;
            if (NavigationService.CurrentDairyWriteAccess)
            {
                _bluetoothHelper.Unsubscription();
                _bluetoothHelper.Scanned += OnScanReceivedAsync;
            }

            Refresh();
        }

        /// <summary>
        /// Clears FemaleSelected, so a cow is added on reappearing only if it was set while this
        /// view was hidden.
        /// </summary>
        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            NavigationService.FemaleSelected = null;
            _alreadyAppeared = false;
        }

        /// <summary>
        /// The device status handler is removed only when the view is finishing, so a view that is
        /// recreated keeps receiving status changes.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing) _bluetoothHelper.DeviceStatusChanged -= OnDeviceStatusChanged;
            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Acts only when the toggle is enabled and SwitchChecked differs from the real connection
        /// state. A connected scanner is cancelled; otherwise the last device is reconnected.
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

                return;
            }

            // With no remembered device there is nothing to connect to, so the switch is turned
            // back off.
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
        #endregion
    }
}
