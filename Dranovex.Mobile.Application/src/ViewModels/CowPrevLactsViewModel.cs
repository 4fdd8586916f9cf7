/*
 * Loads the current cow's previous lactations from the herd service and exposes them as row view
 * models plus summed totals for display. Loading starts either when the cow changes or when the
 * view appears for a cow other than the one last loaded, with _currentCowId recording that cow
 * after each fetch. Rows are ordered newest first, and zero-numbered lactations are dropped. A
 * dates toggle flips every row between day counts and dates and raises RefreshRequired so the view
 * can redraw its headers and cells.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using static Dranovex.Mobile.Application.Helpers.ColumnDefinition<Dranovex.Mobile.Application.ViewModels.CowPrevLactViewModel>;
using static Dranovex.Mobile.Application.ViewModels.CowPrevLactViewModel;
using static Dranovex.Mobile.Application.Extensions.UnitsExtensions;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowPrevLactsViewModel : HerdViewModelBase, IExtendedMvxPagedViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IHerdService _herdService;

        public CowPrevLactsViewModel(IMorpheusNavigationService navigationService, IHerdService herdService, IMvxMessenger messenger) : base(navigationService, messenger)
        {
            _navigationService = navigationService;
            // The same herd service instance is kept privately and also assigned to the base
            // class's APIClientService.
            APIClientService = _herdService = herdService;
            Items = new MorpheusObservableCollection<CowPrevLactViewModel>();
            ToggleDatesCommand = new MvxCommand(ToggleDatesCommandExecute);
        }

        public string Title => LocalizedResources.Navigation_Herd_Lacts;

        public CowCardSegmentItem Segment => new (CowCardSegment.PrevLacts, LocalizedResources.Navigation_Herd_Lacts);

        public string PagedViewId => nameof(CowPrevLactsViewModel);

        /// <summary>
        /// Raised after the dates toggle so the view rebuilds the table, since column headers
        /// change along with the values.
        /// </summary>
        public event EventHandler RefreshRequired;

        /// <summary>
        /// Id of the cow whose data was last loaded; it starts at 0 and is set on both the empty
        /// and the populated path.
        /// </summary>
        private ulong _currentCowId;
        /// <summary>
        /// Mode given to new rows on each fetch, so a reload keeps whatever the toggle last chose.
        /// </summary>
        private bool _isShowingDates;
        /// <summary>
        /// These four totals are sums of the per-row weights after conversion to the user's unit
        /// system.
        /// </summary>
        private int _totalMilk;
        private int _totalFat;
        private int _totalProtein;
        private int _totalMatureEquivalent;

        #region IMvxViewModel implementation

        /// <summary>
        /// async void: the fetch is not awaited by the caller, and an exception thrown after the
        /// first await is not returned to ViewAppearing's caller.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            //This conditional is needed because for those cases where the user enters directly this tab we don't have a refresh event
            if (_currentCowId != _navigationService.CurrentCow.Cow.Id)
                await GetCowPrevLactsAsync();
        }

        #endregion

        #region Properties

        public MvxObservableCollection<CowPrevLactViewModel> Items { get; }

        /// <summary>
        /// Unlike the row's IsInDateMode, this setter raises a notification even when the value is
        /// unchanged.
        /// </summary>
        public bool IsShowingDates
        {
            get => _isShowingDates;
            set
            {
                _isShowingDates = value;
                RaisePropertyChanged(() => IsShowingDates);
            }
        }

        public int TotalMilk
        {
            get => _totalMilk;
            set
            {
                _totalMilk = value;
                RaisePropertyChanged(() => TotalMilk);
            }
        }

        public int TotalFat
        {
            get => _totalFat;
            set
            {
                _totalFat = value;
                RaisePropertyChanged(() => TotalFat);
            }
        }

        public int TotalProtein
        {
            get => _totalProtein;
            set
            {
                _totalProtein = value;
                RaisePropertyChanged(() => TotalProtein);
            }
        }

        public int TotalMatureEquivalent
        {
            get => _totalMatureEquivalent;
            set
            {
                _totalMatureEquivalent = value;
                RaisePropertyChanged(() => TotalMatureEquivalent);
            }
        }

        #endregion


        #region ICommands

        public IMvxCommand ToggleDatesCommand { get; }

        #endregion


        #region Operations

        #region Overrides

        protected override async void OnCowChanged()
        {
            // On Android the fetch is skipped unless the previous-lactations tab is showing;
            // ViewAppearing later loads the data, because _currentCowId still holds the earlier
            // cow.
            if (DeviceInfo.Platform == DevicePlatform.Android && _navigationService.CurrentCowCardTab != CowCardSegment.PrevLacts)
                return;

            base.OnCowChanged();
            await GetCowPrevLactsAsync();
        }

        #endregion

        public async Task GetCowPrevLactsAsync()
        {
            try
            {
                _navigationService.FirebaseTracker.AddLog("CowPrevLactsViewModel - Refreshing Cow PrevLactations", PriorityLevel.Trace, Tags.Trace);

                // RunSafe wraps the service call; a null result is treated as no information, and
                // the rows are cleared.
                var prevLactsResult = await this.RunSafe(() => _herdService.FetchCowPrevLactsAsync(_navigationService.CurrentDairySummary.Id, _navigationService.CurrentCow.Cow.Id));
                NoInformationAvailable = prevLactsResult == null;
                if (NoInformationAvailable)
                {
                    Items.Clear();
                    // Recording the id even when nothing came back stops ViewAppearing from
                    // refetching the same cow.
                    _currentCowId = _navigationService.CurrentCow.Cow.Id;
                    return;
                }

                // Sorted newest lactation first. Zero-numbered entries are dropped wherever they
                // fall in this order.
                var orderedPrevLacts = prevLactsResult.SuccessValue.OrderByDescending(pl => pl.Lactation)
                                                                .Where(l => l.Lactation != 0)
                                                                .ToList();
                lock (this)
                {
                    // A row is marked current when its lactation number equals the number of kept
                    // rows; for lactations 3, 2, 1 the count is 3, so lactation 3 is current.
                    var listPrev = orderedPrevLacts.Select(pl => new CowPrevLactViewModel(pl) { IsInDateMode = IsShowingDates, IsCurrent = pl.Lactation == orderedPrevLacts.Count }).ToList();
                    Items.ReplaceWith(listPrev);

                    // True when the service returned entries but all were numbered zero or the
                    // list was empty.
                    ShowEmptyState = !Items.Any();
                    // For example, two lactations whose TotalMilk converts to 9000 and 8500 give a
                    // TotalMilk of 17500.
                    TotalMilk = Items.Sum(l => l.PrevLact.TotalMilk.WeightInUserSystem());
                    TotalFat = Items.Sum(l => l.PrevLact.TotalFat.WeightInUserSystem());
                    TotalProtein = Items.Sum(l => l.PrevLact.TotalProtein.WeightInUserSystem());
                    TotalMatureEquivalent = Items.Sum(l => l.PrevLact.MatureEquivalent.WeightInUserSystem());

                    // Passes on whether the data came from the server or not.
                    PublishDataUpdate(prevLactsResult.IsOnlineResult);
                    _currentCowId = _navigationService.CurrentCow.Cow.Id;
                }
            }
            finally
            {
                // Runs on every exit, including the early return and an exception, so bound views
                // always re-read Items.
                RaisePropertyChanged(() => this.Items);
            }
        }

        private void ToggleDatesCommandExecute()
        {
            // Each row is flipped from its own state rather than set from IsShowingDates; both
            // stay in step because new rows are created with IsShowingDates.
            foreach (var item in Items)
                item.IsInDateMode = !item.IsInDateMode;


            IsShowingDates = !IsShowingDates;
            // Raised after the flag flips, so handlers reading IsShowingDates see the new mode.
            RefreshRequired?.Invoke(this, EventArgs.Empty);
            RaisePropertyChanged(() => this.Items);
        }
        #endregion
    }
}
