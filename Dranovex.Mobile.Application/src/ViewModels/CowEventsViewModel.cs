/*
 * Shows the current cow's events for its current lactation as table rows. GetCowEventsAsync first
 * reads the event definitions from the dairy service, falling back to none. It then fetches the
 * events, sorts them newest first and wraps each in a CowEventViewModel paired with the definition
 * that has the same event code. CowEventViewModel supplies cell text through a static column map
 * indexed by the Column enum, and colours every cell of a row from its definition's hex colours or
 * from the theme's black and white.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Xamarin.Essentials;
using ColumnDefinition = Dranovex.Mobile.Application.Helpers.ColumnDefinition<Dranovex.Mobile.Application.ViewModels.CowEventViewModel>;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowEventsViewModel : HerdViewModelBase, IExtendedMvxPagedViewModel
    {
        private readonly object _key = new object();
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IHerdService _herdService;
        private readonly IDairyService _dairyService;
        
        private ulong _currentCowId;
        private string _title;
        private bool _isProcessing;

        public CowEventsViewModel(
            IMorpheusNavigationService navigationService,
            IHerdService herdService,
            IDairyService dairyService,
            IMvxMessenger messenger) : base(navigationService, messenger)
        {
            _navigationService = navigationService;
            APIClientService = _herdService = herdService;
            _dairyService = dairyService;
            
            Events = new MorpheusObservableCollection<CowEventViewModel>();
        }
        public CowCardSegmentItem Segment
        {
            get
            {
                return new CowCardSegmentItem(CowCardSegment.Events, LocalizedResources.Navigation_Herd_Events);
            }
        }

        public string PagedViewId => nameof(CowEventsViewModel);

        public MvxObservableCollection<CowEventViewModel> Events { get; }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Unlike the Daily tab, events are refetched on every appearance, whichever cow was shown
        /// before.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            await GetCowEventsAsync();
        }

        protected override async void OnCowChanged()
        {
            // The early return also skips base.OnCowChanged; the tab reloads when it next appears.
            if (DeviceInfo.Platform == DevicePlatform.Android && _navigationService.CurrentCowCardTab != CowCardSegment.Events)
            {
                return; //Avoid CowEvents to Refresh in Background when Cow Changes
            }
            
            base.OnCowChanged();
            await GetCowEventsAsync();
        }

        public async Task GetCowEventsAsync()
        {
            try
            {
                _navigationService.FirebaseTracker.AddLog("CowEventsViewModel - Refreshing Cow Events",
                    PriorityLevel.Trace, Tags.Trace);
                // The definitions are read before the events are fetched. This call is not wrapped
                // in RunSafe; if it fails, no definitions are used and the rows fall back to the
                // theme's colours.
                IEnumerable<CowEventDefinition> eventDefinition;
                try
                {
                    eventDefinition = await _dairyService.GetCowEventsDefinitionAsync();
                }
                catch (Exception)
                {
                    eventDefinition = Enumerable.Empty<CowEventDefinition>();
                }
                // Events are requested for the dairy summary's Id, the cow's Id and the cow's
                // current lactation number.
                var eventsResult = await RunSafe(() =>
                    _herdService.FetchCowEventsAsync(_navigationService.CurrentDairySummary.Id,
                                                     _navigationService.CurrentCow.Cow.Id,
                                                     _navigationService.CurrentCow.Cow.CurrentLactation));

                // A null result from RunSafe empties the list, so no rows from a previous cow
                // remain.
                NoInformationAvailable = eventsResult == null;

                if (NoInformationAvailable)
                {
                    Events.Clear();
                    _currentCowId = _navigationService.CurrentCow.Cow.Id;
                }
                else
                {
                    // Newest first; events on the same date are ordered by descending event code,
                    // then by descending Id, so two events on one day with codes 5 and 3 list code
                    // 5 first.
                    var events = eventsResult.SuccessValue
                                             .OrderByDescending(e => e.EventDate)
                                             .ThenByDescending(e => e.EventCode)
                                             .ThenByDescending(e => e.Id);

                    // The title embeds the current lactation number through the localized format
                    // string.
                    Title = string.Format(LocalizedResources.Herd_Events_Title, _navigationService.CurrentCow.Cow.CurrentLactation);
                    lock (this)
                    {
                        // Each event takes the first definition with an equal EventCode; with
                        // none, the row has no definition and uses the theme colours. The sorted
                        // query is enumerated here, inside the lock.
                        Events.ReplaceWith(events.Select(ce => new CowEventViewModel(ce, eventDefinition.FirstOrDefault(ed => ed.EventCode == ce.EventCode))));
                    }

                    // Checked after the replacement, so an empty result shows the empty state.
                    ShowEmptyState = !Events.Any();
                    
                    PublishDataUpdate(eventsResult.IsOnlineResult);
                    _currentCowId = _navigationService.CurrentCow.Cow.Id;
                }
            }
            
            finally
            {
                // There is no catch in this method, so an exception from the fetch or the sort
                // still raises Events here and then propagates to the caller.
                RaisePropertyChanged(nameof(Events));
            }
        }
    }

    /// <summary>
    /// Row model for one event; each cell is a tuple of its text plus the row's background and
    /// foreground colours.
    /// </summary>
    public class CowEventViewModel : IRowViewModel<(string value, MvxColor background, MvxColor foreground)>
    {
        private readonly CowEventDefinition _cowEventDefinition;
        /// <summary>
        /// Resolved from the MvvmCross IoC container each time a row is created.
        /// </summary>
        private readonly ITheme _theme = MvvmCross.Mvx.IoCProvider.Resolve<ITheme>();

        /// <summary>
        /// The numeric values 0 to 4 serve as the column indexes passed to GetDisplayValueForIndex
        /// and GetColumnNameForIndex, and match the first argument of each ColumnDefinition.
        /// </summary>
        public enum Column
        {
            Remarks,
            Details,
            Responsible,
            Pen,
            Dim
        }
        
        /// <summary>
        /// Shared by all rows; each value provider reads from the row passed to it. Missing remarks
        /// or details show as an empty string, and a missing responsible person or pen as "-". The
        /// pen text always ends in a space, so pen 7 shows "7 ".
        /// </summary>
        static readonly Dictionary<Column, ColumnDefinition> Columns =
            new Dictionary<Column, ColumnDefinition>
            {
                {
                    Column.Remarks,
                    new ColumnDefinition(0, LocalizedResources.Herd_Events_Remarks, e => e.Event.Remark ?? "")
                },
                {
                    Column.Details,
                    new ColumnDefinition(1, LocalizedResources.Herd_Events_Details, e => e.Event.Details ?? "")
                },
                {
                    Column.Responsible,
                    new ColumnDefinition(2, LocalizedResources.Herd_Events_Responsible, e => e.Event.Responsible?.Name ?? "-")
                },
                {
                    Column.Pen,
                    new ColumnDefinition(3, LocalizedResources.Herd_Pen, e => $"{(e.Event.Pen?.PenNumber.ToString()) ?? "-"} ")
                },
                {
                    Column.Dim,
                    new ColumnDefinition(4, LocalizedResources.Herd_DIM, e => $"{e.Event.DaysInMilk}")
                }
            };

        public CowEventViewModel(CowEvent cowEvent, CowEventDefinition cowEventDefinition)
        {
            Event = cowEvent;
            _cowEventDefinition = cowEventDefinition;
        }

        public CowEvent Event { get; }

        public string EventDateFormatter => UserViewModel.ShortDateFormat;

        public bool HasDefinition => _cowEventDefinition != null;

        public MvxColor ForegroundColor
        {
            get
            {
                // Uses the definition's foreground hex string when one is set, otherwise the
                // theme's black.
                return _cowEventDefinition?.ForegroundColor != null
                    ? MvxColorHelper.FromHexString(_cowEventDefinition.ForegroundColor)
                    : _theme.Black;
            }
        }

        public MvxColor BackgroundColor
        {
            get
            {
                // Uses the definition's background hex string when one is set, otherwise the
                // theme's white.
                return _cowEventDefinition?.BackgroundColor != null
                ? MvxColorHelper.FromHexString(_cowEventDefinition.BackgroundColor)
                : _theme.White;
            }
        }

        /// <summary>
        /// The index is cast straight to Column, so 3 returns the Pen text; an index outside 0 to 4
        /// has no dictionary entry and throws KeyNotFoundException. Every column gets the same two
        /// colours.
        /// </summary>
        public (string value, MvxColor background, MvxColor foreground) GetDisplayValueForIndex(int index)
        {
            return (Columns[(Column)index].ValueProvider(this), BackgroundColor, ForegroundColor);
        }

        public string GetColumnNameForIndex(int index)
        {
            return Columns[(Column)index].ColumnTitle;
        }

        /// <summary>
        /// Five, one per Column value.
        /// </summary>
        public int ColumnCount => Columns.Count;
    }
}
