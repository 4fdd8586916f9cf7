/*
 * Screen model for adding or replacing one event on the current worklist animal. Prepare loads the
 * cow for the animal held on the navigation service, pre-fills the event's entry cells and records
 * whether the animal already has an event with the same code. Save swaps that event into the
 * animal's in-memory lists and the worklist service, then sends the herd change online or marks it
 * pending offline, undoing its own edits if that fails. Save and Back close the screen once past
 * their guards, as does a failed or empty load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist
{
    public class VetlistAddEventViewModel : BaseViewModel<EventItemChangeViewModel>
    {
        private readonly ISoundHelper _soundHelper;
        private readonly IBatchEntryService _batchEntryService;
        private readonly INetworkHelper _networkHelper;
        private readonly IDairyService _dairyService;
        private readonly IHerdService _herdService;
        private readonly IWorklistService _worklistService;
        private readonly IEventRuleParams _eventRuleParams;
        private readonly IEventRulesHelper _eventRulesHelper;
        private BatchEntryHelper _batchEntryHelper;
        private int _femalesAddedNumber;
        private string _title;

        /// <summary>
        /// Only stores services and wires the commands; nothing is loaded until Prepare runs, so
        /// EventHelper, SelectedFemale and Title stay null until then.
        /// </summary>
        public VetlistAddEventViewModel(IMorpheusNavigationService navigationService, INetworkHelper networkHelper, IBatchEntryService batchEntryService,
            IDairyService dairyService, IHerdService herdService, ISoundHelper soundHelper, IWorklistService worklistService, IEventRuleParams eventRuleParams,
            IEventRulesHelper eventRulesHelper, BatchEntryHelper batchEntryHelper)
        {
            NavigationService = navigationService;
            _batchEntryService = batchEntryService;
            _networkHelper = networkHelper;
            _dairyService = dairyService;
            _herdService = herdService;
            _soundHelper = soundHelper;
            _worklistService = worklistService;
            _eventRuleParams = eventRuleParams;
            _eventRulesHelper = eventRulesHelper;
            _batchEntryHelper = batchEntryHelper;
            // Ends up holding just the one entry passed to Prepare, and only when the cow is
            // found.
            Events = new MvxObservableCollection<EventItemChangeViewModel>();
            SaveCommand = new MvxAsyncCommand(SaveCommandExecuteAsync);
            MarkAnimalDoneCommand = new MvxAsyncCommand(MarkAsDoneCommandExecuteAsync);
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
        }

        public EventItemChangeViewModel EventChange { get; set; }

        /// <summary>
        /// Created in Prepare and used by GetWorklistChange to collect the animal's event changes.
        /// </summary>
        public VetlistHelper EventHelper { get; private set; }

        public IMvxAsyncCommand BackCommand { get; }
        public IMvxAsyncCommand SaveCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }
        public IMvxAsyncCommand MarkAnimalDoneCommand { get; }

        public MvxObservableCollection<EventItemChangeViewModel> Events { get; set; }
        public CowViewModel SelectedFemale { get; private set; }

        public int FemalesAddedNumber
        {
            get => _femalesAddedNumber;
            set
            {
                _femalesAddedNumber = value;
                RaisePropertyChanged("FemalesAddedNumber");
            }
        }

        private string _cowNumber;

        public string CowNumber
        {
            get => _cowNumber;
            set
            {
                _cowNumber = value;
                RaisePropertyChanged("CowNumber");
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        public string TitleEvent
        {
            get
            {
                // Reading this before Prepare has set EventChange throws a NullReferenceException,
                // which is logged and turned into an empty title.
                try
                {
                    return EventChange.TitleEvent;
                }
                catch (Exception e)
                {
                    NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Set once in Prepare: true when the current worklist animal already holds an event with
        /// the same EventCode. Save then replaces that event, and Back leaves the stored changes
        /// alone.
        /// </summary>
        public bool AlreadyExists { get; private set; }

        /// <summary>
        /// This is async void, so callers cannot await it; any failure is caught below and closes
        /// the screen instead of escaping.
        /// </summary>
        public override async void Prepare(EventItemChangeViewModel parameter)
        {
            EventChange = parameter;
            var cellItemEntryBuilder = new ItemEntryCellBuilder(NavigationService, _herdService, _batchEntryService);
            EventHelper = new VetlistHelper(_batchEntryService, _dairyService, NavigationService, _herdService);
            NavigationService.CurrentEvent = parameter;

            try
            {
                // The cow is looked up by the current dairy and the worklist animal's DairyCowId;
                // a null result closes the screen.
                var cow = await RunSafe(() => _herdService.FetchCowAsync(NavigationService.CurrentDairySummary.Id, NavigationService.CurrentWorlistAnimal.Index.DairyCowId));

                if (cow != null)
                {
                    SelectedFemale = new CowViewModel(cow, _herdService);
                    CowNumber = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id));
                    // A missing animal or missing EventChanges list counts as no existing event.
                    AlreadyExists = NavigationService.CurrentWorlistAnimal?.EventChanges?.Any(x => x.EventCode == EventChange.EventCode) ?? false;
                    parameter.Cells = cellItemEntryBuilder.GetPrePopulatedCellItemEntry(parameter);
                    _batchEntryHelper.CheckProtocol(parameter.Protocols);
                    Events.Add(parameter);
                    Title = TitleEvent;
                }
                else
                {
                    await NavigationService.Navigation.Close(this);
                }

                // Registered on the navigation service even when the else branch has just closed
                // the screen.
                NavigationService.VetlistAddEventViewModelInstance = this;

                cellItemEntryBuilder = null;
                cow = null;
            }
            catch (Exception ex)
            {
                DiagnosticsHelper.Instance?.ProcessException(ex);
                await NavigationService.Navigation.Close(this);
            }
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // Re-read each time the view appears, so the title follows any change to EventChange's
            // TitleEvent since Prepare.
            Title = TitleEvent;
        }

        private async Task MarkAsDoneCommandExecuteAsync()
        {
            // Passes only when EventChange is non-null and ToBeProcessed is true. A null
            // EventChange yields null, which the ?? turns into true, so the method returns.
            if (!EventChange?.ToBeProcessed ?? true) return;
            await SaveCommandExecuteAsync();

            // Set after Save finishes, whether the herd update succeeded or was rolled back.
            NavigationService.MarkAsDone = true;
        }

        private async Task SaveCommandExecuteAsync()
        {
            if (!EventChange?.ToBeProcessed ?? true) return;

            // Holds the undo for a replaced event, so a failed update can put the old entry back.
            Action restoreRemoved = null;
            if (AlreadyExists)
            {
                var itemChangeToRemove =
                    NavigationService.CurrentWorlistAnimal.EventChanges.FirstOrDefault(x => x.EventCode == EventChange.EventCode);

                // The old entry is taken out before the new one is added, so the new entry takes
                // its place instead of sitting beside it.
                NavigationService.CurrentWorlistAnimal.EventChanges.Remove(itemChangeToRemove);
                if (itemChangeToRemove != null)
                    restoreRemoved = () => NavigationService.CurrentWorlistAnimal.EventChanges.Add(itemChangeToRemove);
            }

            NavigationService.FirebaseTracker.AddLog($"{nameof(VetlistAddEventViewModel)} - Added EventChange - EventCode: " +
                                                     $"{EventChange?.EventCode} - EventName: {EventChange?.EventName}", PriorityLevel.Trace, Tags.Trace);
            EventChange.Remark = EventChange.Remark;
            NavigationService.CurrentWorlistAnimal.EventChanges.Add(EventChange);

            // The same change is recorded in three places (the animal's EventChanges, the cow's
            // Events and the worklist service); the rollback below removes it from the same three.
            var eventChange = GetEventChange(EventChange);
            NavigationService.CurrentWorlistAnimal.WorklistCow.Events.Add(eventChange);
            _worklistService.AddEventChange(eventChange);

            var updated = await UpdateHerdChange();
            if (!updated)
            {
                // Remark is cleared only for a brand-new event; when replacing, the old entry is
                // restored instead.
                if (restoreRemoved == null)
                    EventChange.Remark = null;
                NavigationService.CurrentWorlistAnimal.EventChanges.Remove(EventChange);
                NavigationService.CurrentWorlistAnimal.WorklistCow.Events.Remove(eventChange);
                _worklistService.RemoveEventChange(eventChange);
                restoreRemoved?.Invoke();
            }

            // The screen closes whether the update succeeded or was rolled back.
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Returns true when the animal isn't Open (nothing is sent) and when offline (the herd
        /// change is only marked pending). Only the online update result or an exception can give
        /// false.
        /// </summary>
        private async Task<bool> UpdateHerdChange()
        {
            try
            {
                if (NavigationService.CurrentWorlistAnimal.Status == ChangeStatus.Open)
                {
                    var herdItems = _worklistService.GetUserWorklistChanges(NavigationService.CurrentDairySummary.Id,
                        NavigationService.CurrentList.Id, NavigationService.CurrentUser.User.Id, new List<ChangeStatus> { ChangeStatus.Open });

                    // Picks the first non-deleted open change for this cow. If none is found,
                    // herdChange is null, and reading its Id throws; the catch reports that as
                    // false.
                    var herdChange = herdItems?.Where(x => !x.IsDeleted)
                        .FirstOrDefault(x => x.DairyCowId == NavigationService.CurrentWorlistAnimal.WorklistCow.DairyCowId);

                    if (!_networkHelper.IsInternetConnectionAvailable)
                    {
                        _worklistService.SetPendingEvent(herdChange.Id);
                    }
                    else
                    {
                        return await _worklistService.UpdateHerdChange(NavigationService.CurrentDairySummary.Id, NavigationService.CurrentList.Id, herdChange.Id,
                            GetWorklistChange(NavigationService.CurrentWorlistAnimal));
                    }
                }
            }
            catch (Exception exception)
            {
                NavigationService?.FirebaseTracker.LogException(exception, NavigationService?.GetExceptionInfo());
                return false;
            }

            return true;
        }

        private async Task BackCommandExecuteAsync()
        {
            // For an event that was not present on entry, the stored change with this code is
            // removed for this cow, dairy and user before closing. An event that already existed
            // is kept untouched.
            if (!AlreadyExists && NavigationService.CurrentWorlistAnimal?.WorklistCow != null)
            {
                _worklistService.RemoveEventChange(
                    NavigationService.CurrentWorlistAnimal.WorklistCow.DairyCowId,
                    NavigationService.CurrentDairySummary.Id,
                    NavigationService.CurrentUser.User.Id,
                    EventChange.EventCode);
            }

            await NavigationService.Navigation.Close(this);
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            if (!_networkHelper.CheckConnection(true, false)) return;

            // The help link comes from the current configuration and opens in the platform's
            // preferred browser.
            await Xamarin.Essentials.Browser.OpenAsync(new Uri(Configuration.ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation), Xamarin.Essentials.BrowserLaunchMode.SystemPreferred);
        }

        private EventChangeDataVetlist GetEventChange(EventItemChangeViewModel eventEntry)
        {
            // Builds a Draft record. ProtocolNumber falls back to 0 when no protocol is set, and
            // CowLactation needs SelectedFemale, which Prepare sets only when the cow was found.
            var eventChange = new EventChangeDataVetlist
            {
                EventIndex = eventEntry.Index,
                DairyCowId = eventEntry.DairyCowId,
                DisplayId = eventEntry.DisplayIdentityNumber,
                DairyId = NavigationService.CurrentDairy.Model.Id,
                UserId = NavigationService.CurrentUser.User.Id,
                EventCode = eventEntry.EventCode,
                EmbryoId = eventEntry.EmbryoId,
                Protocol = eventEntry.CurrentProtocol,
                ProtocolNumber = eventEntry.CurrentProtocol != null ? eventEntry.CurrentProtocol.ProtocolNumber : 0,
                StandardEventCode = eventEntry.StandardEventCode,
                Items = eventEntry.Items,
                Status = ChangeStatus.Draft,
                DryDate = eventEntry.DryDate,
                ReadyToProcess = eventEntry.ToBeProcessed,
                CowLactation = SelectedFemale.Cow.CurrentLactation,
                WorklistId = NavigationService.CurrentList.Worklist.Id
            };

            return eventChange;
        }

        private HerdChangeUpsert GetWorklistChange(WorklistAnimalViewModel animal)
        {
            // Builds a Pending upsert for the whole animal, with ChangeType set to VetList or
            // Wellness by IsVetListAnimal. ChangeData is gathered by EventHelper, which exists
            // only after Prepare has run. PenId is null when no pen matches the number, while
            // PenNumber is sent as given.
            var herdChange = new HerdChangeUpsert
            {
                CreatedAt = animal.MarkedDate,
                ResponsibleId = NavigationService.CurrentUser.User.Id,
                DairyCowId = animal.WorklistCow.DairyCowId,
                IdentificationType = IdentificationType.Permanent,
                ChangeType = animal.IsVetListAnimal ? Models.Herd.HerdChangeType.VetList : Models.Herd.HerdChangeType.Wellness,
                ChangeStatus = ChangeStatus.Pending,
                PenId = GetPenId(animal.WorklistCow.PenNumber),
                PenNumber = animal.WorklistCow.PenNumber,
                DairyId = NavigationService.CurrentDairySummary.Id,
                WorklistId = NavigationService.CurrentList.Id,
                IsDeleted = false,
                ChangeData = EventHelper.GetEventChanges(animal.WorklistCow.DairyCowId,
                    NavigationService.CurrentDairySummary.Id,
                    NavigationService.CurrentUser.User.Id,
                    NavigationService,
                    _worklistService,
                    animal.WorklistId)
            };

            return herdChange;
        }

        private ulong? GetPenId(int penNumber)
        {
            var pen = _herdService.GetPen(penNumber);

            return pen?.Id;
        }
    }
}
