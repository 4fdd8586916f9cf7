/*
 * Lists the dairy's batch-entry event definitions as item view models and lets the user open an
 * entry page for one, send feedback, or open the events FAQ in the browser. Initialize first
 * refreshes scannable and assignable items for the current dairy, then builds the list; the same
 * refresh runs again in the background when the view disappears. The list is rebuilt in place
 * whenever the navigation service raises NewCPDownloaded, so the view keeps one collection for its
 * whole lifetime.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Xamarin.Essentials;
using Dranovex.Mobile.Application.Configuration;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class BatchEntryViewModel : BaseViewModel, IExtendedMvxPagedViewModel
    {
        private readonly IBatchEntryService _batchEntryService;
        private readonly INetworkHelper _networkHelper;
        private readonly IDairyService _dairyService;
        private readonly IHerdService _herdService;

        private readonly ITheme _theme = Mvx.IoCProvider.Resolve<ITheme>();

        public BatchEntryViewModel(IMorpheusNavigationService navigationService, INetworkHelper networkHelper,
            IBatchEntryService batchEntryService, IHerdService herdService,
            IDairyService dairyService)
        {
            NavigationService = navigationService;
            _batchEntryService = batchEntryService;
            _networkHelper = networkHelper;
            // The herd service is stored both as the base class's APIClientService and in a
            // private field, which is passed to the item refresh calls.
            APIClientService = _herdService = herdService;
            _dairyService = dairyService;
            MakeSuggestionCommand = new MvxAsyncCommand(MakeSuggestionCommandExecuteAsync);
            SelectEventCommand = new MvxAsyncCommand<EventEntryItemViewModel>(SelectEventCommandExecuteAsync);
            GoToFAQsCommand = new MvxAsyncCommand(GoToFAQsCommandExecuteAsync);

            List = new MorpheusObservableCollection<EventEntryItemViewModel>();

            // The handler is removed before it is added, so this instance is attached at most
            // once, and every NewCPDownloaded rebuilds the list.
            NavigationService.NewCPDownloaded -= RefreshEventsInformation;
            NavigationService.NewCPDownloaded += RefreshEventsInformation;
        }

        private async Task MakeSuggestionCommandExecuteAsync()
        {
            await NavigationService.Navigation.Navigate<FeedbackViewModel>();
        }

        public string PagedViewId => nameof(BatchEntryViewModel);

        public string Title => LocalizedResources.Navigation_Batch_Entries;

        public bool ShowBredEvent => _batchEntryService.AllowBatchEntries();

        public bool HasWriteAccess => NavigationService.CurrentDairyWriteAccess;

        /// <summary>
        /// Requires both write access to the current dairy and the dairy's EnableAddEvents flag;
        /// either one being false hides the feature.
        /// </summary>
        public bool EnableEventsFeature => HasWriteAccess
                                           && NavigationService.CurrentDairy.EnableAddEvents;

        public IMvxAsyncCommand MakeSuggestionCommand { get; }
        
        public IMvxAsyncCommand GoToFAQsCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Uses dairy id 0 when there is no navigation service or dairy summary. This call is
            // awaited before LoadEvents runs.
            await UpdateScannableAndAssignableItemsAsync(_herdService,NavigationService?.CurrentDairySummary?.Id ?? 0);
            LoadEvents();
        }

        public override void ViewDisappeared()
        {
            // The refresh is started and not awaited, so base.ViewDisappeared runs at once without
            // waiting for it.
            Task.Run(async () =>
            {
                await UpdateScannableAndAssignableItemsAsync(_herdService,NavigationService?.CurrentDairySummary?.Id ?? 0);
            });

            base.ViewDisappeared();
        }

        private void LoadEvents()
        {
            var loaded = _batchEntryService.LoadEventDefinitions();

            // This returns a task whose Result is read below, which blocks the calling thread
            // until the task completes.
            var eventDefinitionFromCowCard = _dairyService.GetCowEventsDefinitionAsync();
            
            // Each loaded definition becomes one item. Colors come from the cow-card definition
            // with the same EventCode: a non-empty hex value is parsed, and a missing match or
            // empty value falls back to the theme's White background and Black foreground. For
            // example, event code 5 with no cow-card match gets white on black and EventNumber
            // "5".
            List.ReplaceWith(loaded.Select(x => new EventEntryItemViewModel
            {
                EventCode = (StandardEventCode)x.EventCode,
                ExpandedStatement = x.ExpandedStatement,
                BackgroundColor = !String.IsNullOrEmpty(eventDefinitionFromCowCard.Result.FirstOrDefault(e => e.EventCode == x.EventCode)?.BackgroundColor) ? MvxColorHelper.FromHexString(eventDefinitionFromCowCard.Result.FirstOrDefault(e => e.EventCode == x.EventCode).BackgroundColor) : _theme.White,
                ForegroundColor = !String.IsNullOrEmpty(eventDefinitionFromCowCard.Result.FirstOrDefault(e => e.EventCode == x.EventCode)?.ForegroundColor) ? MvxColorHelper.FromHexString(eventDefinitionFromCowCard.Result.FirstOrDefault(e => e.EventCode == x.EventCode).ForegroundColor) : _theme.Black,
                EventName = x.EventName,
                EventDisplayName = x.EventName,
                EventNumber = x.EventCode.ToString(),
                Statement = x.Statement,
                StandardEventCode = x.StandardEventCode,
                Items = x.Items,
                Protocols = x.Protocols
            }).ToList());
        }

        public IMvxAsyncCommand<EventEntryItemViewModel> SelectEventCommand { get; }

        private async Task SelectEventCommandExecuteAsync(EventEntryItemViewModel eventEntry)
        {
            // The null-conditionals let a null entry still be logged, with empty code and name.
            NavigationService.FirebaseTracker.AddLog($"{nameof(BatchEntryViewModel)} - Add Event - EventCode: {eventEntry?.EventCode} - EventName: {eventEntry?.EventDisplayName}", PriorityLevel.Trace, Tags.Trace);
            
            await NavigationService.Navigation.Navigate<EventEntryViewModel, EventEntryItemViewModel>(eventEntry);
        }

        private async Task GoToFAQsCommandExecuteAsync()
        {
            // The browser opens only when the connection check returns true; otherwise the command
            // does nothing.
            if (_networkHelper.CheckConnection(true, false)) { 
                await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlHelpEventsFAQs));
            }
        }
        
        public string Events_Help_Link => LocalizedResources.Events_Help_Link;

        /// <summary>
        /// Created once in the constructor and only refilled through ReplaceWith, so bindings keep
        /// the same collection instance.
        /// </summary>
        public MvxObservableCollection<EventEntryItemViewModel> List { get; }

        /// <summary>
        /// Ignores the sender and event arguments and rebuilds the list from the current
        /// definitions.
        /// </summary>
        private void RefreshEventsInformation(object sender, EventArgs e)
        {
            LoadEvents();
        }
    }
}
