/*
 * Shows the event types a user can record for one cow and, when one is picked, checks it against
 * event rules and opens the event entry page. Prepare stores the cow passed in. ViewAppearing
 * loads event definitions from the batch-entry service and colors from the dairy service's
 * cow-card definitions, then fills List with one item per definition. Selecting an item fetches
 * the cow, runs the rule check, asks the user to confirm when needed, and passes an
 * EventItemChangeViewModel built by VetlistHelper.NewEventChange to one of two add-event pages.
 * Flags on the shared navigation service (AddEventFromCowcard, BackToTheCowcard, FromEventList)
 * decide which page opens and when this page closes itself.
 */
namespace Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using MvvmCross.Commands;
    using MvvmCross.ViewModels;
    using Dranovex.Mobile.Application.Helpers;
    using Dranovex.Mobile.Application.Navigation;
    using Dranovex.Mobile.Application.ViewModels.BatchEntries;
    using Dranovex.Mobile.Data.Entities;
    using Dranovex.Mobile.Domain;
    using Dranovex.Mobile.Domain.Services.Interfaces;
    using Xamarin.Essentials;

    public class VetlistEventListViewModel : BaseViewModel<CowIndexViewModel>
    {
        /// <summary>
        /// Written into _eventRuleParams.NewCowNumber before every rule check in
        /// SelectEventCommandExecuteAsync, so each check starts from the same cow number.
        /// </summary>
        private const int DefaultCowNumber = 0;
        private readonly IBatchEntryService _batchEntryService;
        private readonly INetworkHelper _networkHelper;
        private readonly IHerdService _herdService;
        private readonly IDairyService _dairyService;
        private readonly Domain.EventRules.IEventRuleParams _eventRuleParams;
        private readonly Domain.EventRules.IEventRulesHelper _eventRulesHelper;
        /// <summary>
        /// Resolved from the IoC container when the object is created; supplies the White
        /// background and Black text used when a cow-card definition has no color.
        /// </summary>
        private readonly Themes.Interface.ITheme _theme = MvvmCross.Mvx.IoCProvider.Resolve<Themes.Interface.ITheme>();

        private string _cowNumber;
        private bool _modalDisplayed = false;

        public VetlistEventListViewModel(IMorpheusNavigationService navigationService, INetworkHelper networkHelper, IBatchEntryService batchEntryService, IDairyService dairyService, Domain.EventRules.IEventRuleParams eventRuleParams, Domain.EventRules.IEventRulesHelper eventRulesHelper, IHerdService herdService)
        {
            // Init service
            NavigationService = navigationService;
            _batchEntryService = batchEntryService;
            _networkHelper = networkHelper;
            _herdService = herdService;
            _dairyService = dairyService;
            _eventRuleParams = eventRuleParams;
            _eventRulesHelper = eventRulesHelper;

            // Init cmd
            SelectEventCommand = new MvxAsyncCommand<EventEntryItemViewModel>(SelectEventCommandExecuteAsync);

            // Init collection
            List = new MorpheusObservableCollection<EventEntryItemViewModel>();

            // Init commands
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
        }

        public string Title => LocalizedResources.Vetlist_Add_Events_Navigation;

        /// <summary>
        /// Read from the batch-entry service each time the property is read; bindings only see a
        /// new value when a property change is raised.
        /// </summary>
        public bool ShowBredEvent => _batchEntryService.AllowBatchEntries();

        public IMvxAsyncCommand BackCommand { get; }

        public ICommand GoToHelpDocumentationCommand { get; }

        public bool HasWriteAccess => NavigationService.CurrentDairyWriteAccess;

        /// <summary>
        /// Because this is async void, the view does not wait for the loading below, and the base
        /// call finishes before any await. Exceptions in the try block go to diagnostics and do not
        /// reach the caller.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            try
            {
                // Define events
                EventsDefinitions = _batchEntryService.LoadEventDefinitions();

                // Cow-card definitions are fetched again on every appearance and are used only for
                // colors.
                IList<CowEventDefinition> eventDefinitionFromCowCard = await _dairyService.GetCowEventsDefinitionAsync();

                // SelectedCow comes from Prepare. Without a cow id, CowNumber keeps whatever value
                // it had before.
                if (SelectedCow?.Index?.DairyCowId is not null)
                {
                    CowNumber = GetIdentifyValue(_herdService.GetCowFromIndex(SelectedCow.Index.DairyCowId));
                }

                // If the cow-card definitions come back null, List is left as it was, even though
                // EventsDefinitions has been reloaded.
                if (eventDefinitionFromCowCard != null)
                {
                    // ReplaceWith swaps the whole contents, so repeated appearances do not add
                    // duplicates. A definition with no matching cow-card entry, or with a null or
                    // empty color string, falls back to the theme colors. For example, a code
                    // whose entry has BackgroundColor "#FF0000" gets that value parsed by
                    // FromHexString, while a code with no entry gets White and Black.
                    List.ReplaceWith(EventsDefinitions.Select(x => new EventEntryItemViewModel
                    {
                        EventCode = (Dranovex.Models.Herd.StandardEventCode)x.EventCode,
                        ExpandedStatement = x.ExpandedStatement,
                        BackgroundColor = string.IsNullOrEmpty(eventDefinitionFromCowCard.FirstOrDefault(e => e.EventCode == x.EventCode)?.BackgroundColor) ? _theme.White : eventDefinitionFromCowCard.FirstOrDefault(e => e.EventCode == x.EventCode).BackgroundColor.FromHexString(),
                        ForegroundColor = string.IsNullOrEmpty(eventDefinitionFromCowCard.FirstOrDefault(e => e.EventCode == x.EventCode)?.ForegroundColor) ? _theme.Black : eventDefinitionFromCowCard.FirstOrDefault(e => e.EventCode == x.EventCode).ForegroundColor.FromHexString(),
                        EventName = x.EventName,
                        EventDisplayName = x.EventName,
                        EventNumber = x.EventCode.ToString(),
                        Statement = x.Statement,
                        StandardEventCode = x.StandardEventCode,
                        Items = x.Items,
                        Definition = x,
                        Protocols = x.Protocols
                    }).ToList());
                }
            }
            catch (Exception ex)
            {
                AppCenter.DiagnosticsHelper.Instance?.ProcessException(ex);
            }
        }

        /// <summary>
        /// Runs before the view lifecycle, so ViewAppearing and the select command can rely on
        /// SelectedCow being set.
        /// </summary>
        public override void Prepare(CowIndexViewModel parameter)
        {
            SelectedCow = parameter;
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            // The flag is cleared before closing, so it is used once and does not close this page
            // again on a later appearance.
            if (NavigationService.BackToTheCowcard)
            {
                NavigationService.BackToTheCowcard = false;
                await NavigationService.Navigation.Close(this);
            }
        }

        public IMvxAsyncCommand<EventEntryItemViewModel> SelectEventCommand { get; }

        public MvxObservableCollection<EventEntryItemViewModel> List { get; }

        public CowIndexViewModel SelectedCow { get; private set; }

        /// <summary>
        /// Only set inside this class; each set raises a change notification so the bound cow
        /// number label refreshes.
        /// </summary>
        public string CowNumber
        {
            get => _cowNumber;
            private set
            {
                _cowNumber = value;
                RaisePropertyChanged(() => CowNumber);
            }
        }

        public IList<EventEntryDefinition> EventsDefinitions { get; private set; }

        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // With no connection the command returns without any message.
            if (!_networkHelper.CheckConnection())
                return;

            var configuration = Configuration.ConfigurationResolver.GetCurrentConfigurationSettings();
            // The help URL comes from the current configuration settings and opens in the device
            // browser through Xamarin.Essentials.
            await Browser.OpenAsync(new System.Uri(configuration.UrlGoToHelpDocumentation));
        }

        /// <summary>
        /// Any exception here, including one from navigation or the rule check, is reported and not
        /// rethrown.
        /// </summary>
        private async Task SelectEventCommandExecuteAsync(EventEntryItemViewModel eventEntry)
        {
            try
            {
                // Fetch cow
                Cow cow = await this.RunSafe(() => _herdService.FetchCowAsync(NavigationService.CurrentDairySummary.Id, SelectedCow.Index.DairyCowId));
                // A null cow skips validation, navigation and the property change, so the tap has
                // no visible effect.
                if (cow != null)
                {
                    //The cow number has to be set because the generation of the identification number is displayed at the standard event page
                    //This identification number is not based on identifiers but the cow number
                    _eventRuleParams.NewCowNumber = DefaultCowNumber;
                    ////Check Rules
                    var ruleResult = Domain.EventRules.EventRuleCheckContext.Validate(eventEntry.EventCode, cow, _eventRuleParams);
                    // Overwrites AnimalId with the display identity from the herd index, and this
                    // value is shown on the event page.
                    ruleResult.AnimalId = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id));

                    // Outside the cow-card route this list closes before any warning or next page,
                    // so the user does not come back to it afterwards.
                    if (!NavigationService.AddEventFromCowcard)
                        // close the list
                        await NavigationService.Navigation.Close(this);

                    // A result that is ready to process skips the dialog. Otherwise only the
                    // dialog's primary action lets the event continue.
                    bool continueEvent = ruleResult.ReadyToProcess;
                    if (!continueEvent)
                        continueEvent = await ShowEventEntryWarning(ruleResult);
                    if (continueEvent)
                    {
                        NavigationService.FromEventList = true;
                        // The cow-card route opens AddEventViewModel and every other case opens
                        // VetlistAddEventViewModel. Both get an item from NewEventChange, which
                        // fetches the cow a second time.
                        if (NavigationService.AddEventFromCowcard && SelectedCow != null && eventEntry != null)
                        {
                            await NavigationService.Navigation.Navigate<AddEventViewModel, EventItemChangeViewModel>(await VetlistHelper.NewEventChange(eventEntry.Definition, NavigationService.CurrentDairySummary.Id, SelectedCow.Index.DairyCowId, ruleResult.AnimalId, NavigationService, _herdService, _batchEntryService, _dairyService));
                        }
                        else
                        {
                            await NavigationService.Navigation.Navigate<VetlistAddEventViewModel, EventItemChangeViewModel>(await VetlistHelper.NewEventChange(eventEntry.Definition, NavigationService.CurrentDairySummary.Id, SelectedCow.Index.DairyCowId, ruleResult.AnimalId, NavigationService, _herdService, _batchEntryService, _dairyService));
                        }
                    }

                    // Raises a change for the command so bindings query its state again after the
                    // flow ends.
                    await RaisePropertyChanged(() => SelectEventCommand);
                }
            }
            catch (Exception ex)
            {
                // The exception is sent to both AppCenter diagnostics and the Firebase tracker.
                // Null-conditional access keeps a missing instance from throwing inside the catch.
                AppCenter.DiagnosticsHelper.Instance?.ProcessException(ex);
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }

        /// <summary>
        /// Returns true only when the dialog ends with the primary action; any other result gives
        /// false. _modalDisplayed is true for as long as the dialog is open.
        /// </summary>
        private async Task<bool> ShowEventEntryWarning(EventChangeResult ruleResult)
        {
            _modalDisplayed = true;
            var dialogParameters = new EventSanityCheckDialogParameters(ruleResult, NavigationService, _eventRulesHelper);
            var result = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters) == MorpheusDialogViewModel.UserAction.PrimaryAction;
            _modalDisplayed = false;
            return result;
        }
    }
}
