/*
 * Lets the user record one event for one cow and submit it. Prepare receives the event, loads its
 * cow, fills in the entry cells, checks the protocols and registers this instance on the
 * navigation service. Save builds a change record with GetEventChange, queues it, then processes
 * only that queued change. On success it sets two navigation flags and closes the view; on any
 * other status it shows an error dialog. The navigation service is shared state throughout: it
 * holds the current event, dairy and user, and it receives this instance and the success flags.
 */
using System;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using System.Linq;
using Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    /// <summary>
    /// The navigation parameter is the event being added, and it becomes EventChange.
    /// </summary>
    public class AddEventViewModel : BaseViewModel<EventItemChangeViewModel>
    {
        private readonly ISoundHelper _soundHelper;
        private readonly IBatchEntryService _batchEntryService;
        private readonly INetworkHelper _networkHelper;
        private readonly IDairyService _dairyService;
        private readonly IHerdService _herdService;
        private readonly IEventRuleParams _eventRuleParams;
        private readonly IEventRulesHelper _eventRulesHelper;
        private readonly BatchEntryHelper _batchEntryHelper;

        public AddEventViewModel(IMorpheusNavigationService navigationService,
            INetworkHelper networkHelper,
            IBatchEntryService batchEntryService,
            IDairyService dairyService, 
            IHerdService herdService,
            ISoundHelper soundHelper,
            IEventRuleParams eventRuleParams,
            IEventRulesHelper eventRulesHelper,
            BatchEntryHelper batchEntryHelper)
        {
            NavigationService = navigationService;
            // One batch entry service instance is stored both as the base-class APIClientService
            // and as the private field that queues and processes the change.
            APIClientService = _batchEntryService = batchEntryService;
            _networkHelper = networkHelper;
            _dairyService = dairyService;
            _herdService = herdService;
            _soundHelper = soundHelper;
            _eventRuleParams = eventRuleParams;
            _eventRulesHelper = eventRulesHelper;
            _batchEntryHelper = batchEntryHelper;

            SaveCommand = new MvxAsyncCommand(SaveCommandExecuteAsync);
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
        }

        /// <summary>
        /// Because this is async void, the caller continues at the first await. Events and
        /// EventChange are set before that point. SelectedFemale, CowNumber, the cells, the Events
        /// entry and Title are set only after the cow has loaded.
        /// </summary>
        public override async void Prepare(EventItemChangeViewModel parameter)
        {
            Events = new MvxObservableCollection<EventItemChangeViewModel>();
            NavigationService.CurrentEvent = EventChange = parameter;

            var cellBuilder = new ItemEntryCellBuilder(NavigationService, _herdService, _batchEntryService);

            EventHelper = new VetlistHelper(_batchEntryService, _dairyService, NavigationService, _herdService);

            NavigationService.CurrentEvent = parameter;
            
            // If the fetch yields null, the view closes itself and none of the later setup runs,
            // so SelectedFemale stays null.
            var cow = await RunSafe(() => _herdService.FetchCowAsync(NavigationService.CurrentDairySummary.Id, EventChange.DairyCowId));
            if (cow == null)
            {
                await BackCommandExecuteAsync();
                return;
            }
            
            SelectedFemale = new CowViewModel(cow, _herdService);

            // The display number comes from the herd index entry for the loaded cow's id, not from
            // the fetched cow object.
            CowNumber = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id));

            // CurrentEvent is the same object as parameter at this point, so the event's cells are
            // prefilled from its own values.
            parameter.Cells = cellBuilder.GetPrePopulatedCellItemEntry(NavigationService.CurrentEvent);

            _batchEntryHelper.CheckProtocol(parameter.Protocols);
            
            // Events only ever holds this single event. Title is read only after the event is
            // stored, so TitleEvent has something to return.
            Events.Add(NavigationService.CurrentEvent);
            Title = TitleEvent;
            NavigationService.AddEventViewModelInstance = this;
        }

        /// <summary>
        /// Each time the view comes to the front, the title is refreshed and every property of the
        /// event is raised. Bindings then re-read all of its values.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            Title = TitleEvent;
            EventChange.RaiseAllPropertiesChanged();
        }

        #region Commands
        public EventItemChangeViewModel EventChange { get; set; }
        
        public VetlistHelper EventHelper { get; private set; }
        public IMvxAsyncCommand BackCommand { get; }

        public IMvxAsyncCommand SaveCommand { get; }
        
        public ICommand GoToHelpDocumentationCommand { get; }
        
        public IMvxAsyncCommand MarkAnimalDoneCommand { get; }

        public MvxObservableCollection<EventItemChangeViewModel> Events { get; set; }
        public CowViewModel SelectedFemale { get; private set; }
        
        private int _femalesAddedNumber;
        public int FemalesAddedNumber
        {
            get => _femalesAddedNumber;

            set
            {
                _femalesAddedNumber = value;
                RaisePropertyChanged();
            }
        }

        private string _cowNumber;
        public string CowNumber
        {
            get => _cowNumber;

            set
            {
                _cowNumber = value;
                RaisePropertyChanged();
            }
        }
        #endregion
        #region Properties
        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Any exception from reading the event's title is logged and turns into an empty title.
        /// This includes the case where EventChange is still null before Prepare runs.
        /// </summary>
        public string TitleEvent
        {
            get
            {
                try
                {
                    return EventChange.TitleEvent;
                }                
                catch (Exception ex)
                {                                                          
                    NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());                
                    return string.Empty;
                }
            }
        }
        #endregion
        /// <summary>
        /// Only exceptions thrown inside this try are handled. They are logged to both diagnostics
        /// and Firebase, and the user sees no dialog.
        /// </summary>
        private async System.Threading.Tasks.Task SaveCommandExecuteAsync()
        {
            try
            {
                // This local helper only turns a status name or a server message into the error
                // text shown in the dialog.
                var helper = new EventRulesHelper();
                
                EventChange.Remark = EventChange?.Remark;

                // QueueEventChange returns an id for the queued change. Passing that id below
                // means only this change is processed, not the whole queue.
                var changeId = _batchEntryService.QueueEventChange(GetEventChange(EventChange));

                var result = await RunSafe(() => _batchEntryService.ProcessChangeQueueById(EventChange.EventCode, NavigationService.CurrentDairySummary.Id, NavigationService.CurrentUser.User.Id, changeId));

                // A null result shows nothing and leaves the view open.
                if (result != null)
                {
                    switch (result?.Item1)
                    {
                        case ProcessChangesStatus.Processed:
                        case ProcessChangesStatus.Success:
                            // Both flags are set before closing, so whatever reads the navigation
                            // service after the close sees that an event was added.
                            NavigationService.AddedEventFlow = true;
                            NavigationService.BackToTheCowcard = true;
                            await BackCommandExecuteAsync();
                            break;
                        case ProcessChangesStatus.NetworkError:
                        case ProcessChangesStatus.PartialError:
                            // For these statuses the enum name itself, such as "NetworkError", is
                            // the lookup key for the message.
                            await ShowProcessMyChangesError(helper.GetErrorMessage(result.Item1.ToString()));
                            break;
                        case ProcessChangesStatus.Blocked:
                            await ShowProcessMyChangesError(helper.GetErrorMessage(result.Item1.ToString()));
                            break;
                        default:
                            // For any other status the server's text is used if present. For
                            // example, (Error, "") falls back to GetErrorMessage("Error").
                            await ShowProcessMyChangesError(helper.GetErrorMessage(string.IsNullOrEmpty(result.Item2) ? ProcessChangesStatus.Error.ToString() : result.Item2));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticsHelper.Instance?.ProcessException(ex);
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }

        /// <summary>
        /// The dialog offers only an OK action. Awaiting the navigation keeps the save command
        /// waiting until the user dismisses it, and the returned choice is not used further.
        /// </summary>
        private async System.Threading.Tasks.Task ShowProcessMyChangesError(string description)
        {
            var dialogParams =
                new MorpheusDialogParameters
                {
                    Title = LocalizedResources.An_Error_Occurred,
                    Description = description,
                    SecondaryActionText = LocalizedResources.Misc_Ok,
                    PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
                };

            var result = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel,
                             MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParams) ==
                         MorpheusDialogViewModel.UserAction.SecondaryAction;
        }
        private async System.Threading.Tasks.Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }
        private async System.Threading.Tasks.Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // Without a connection the method returns quietly and no browser is opened.
            if (!_networkHelper.CheckConnection(true))
                return;

            // The help address comes from the current configuration settings and opens in the
            // system browser.
            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings()
                .UrlGoToHelpDocumentation));
        }

        /// <summary>
        /// Builds the record that is queued for processing. Status is always Completed.
        /// ProtocolNumber is 0 when the event has no current protocol, otherwise that protocol's
        /// number. CowLactation reads SelectedFemale, so this needs Prepare to have loaded the cow.
        /// If it has not, the null reference is caught by the save command's handler.
        /// </summary>
        private EventChangeDataVetlist GetEventChange(EventItemChangeViewModel eventEntry)
        {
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
                Status = ChangeStatus.Completed,
                DryDate = eventEntry.DryDate,
                ReadyToProcess = eventEntry.ToBeProcessed,
                CowLactation = SelectedFemale.Cow.CurrentLactation
            };

            return eventChange;
        }
    }
}
