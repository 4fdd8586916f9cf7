/*
 * Offers one filter per listed reproduction code, each enabled to match the filters already
 * applied in the navigation service. Toggling a filter recounts every filter and the combined
 * result. Applying writes the enabled filters and matching cows back to the navigation service and
 * closes the screen. While visible, it also handles Bluetooth tag scans and tag-assignment events,
 * and it refreshes scannable items on start and after it disappears.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.VisualStudio.Threading;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Api.Client;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class HerdFilterViewModel : BaseViewModel
    {
        #region Members
        private string _filteredResults;
        private readonly IHerdService _herdService;
        private readonly IBluetoothHelper _bluetoothHelper;
        /// <summary>
        /// Lets only one scan be handled at a time; set under a lock and cleared when the handling
        /// ends.
        /// </summary>
        private bool _alreadyScanned;
        #endregion
        
        public HerdFilterViewModel(
            IMorpheusNavigationService navigationService,
            IHerdService herdService, 
            ISoundHelper soundHelper,
            IBluetoothHelper bluetoothHelper)
        {
            NavigationService = navigationService;
            APIClientService = _herdService = herdService;
            _bluetoothHelper = bluetoothHelper;
            SoundHelper = soundHelper;
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            ClearFiltersCommand = new MvxCommand(ClearFiltersCommandExecute);
            ApplyFiltersCommand = new MvxAsyncCommand(ApplyFiltersCommandExecuteasync);
            
            // Eight codes, each given its own filter instance.
            ReproFilters = new List<HerdReproFilter>
            {
                new HerdReproFilter(ReproductionCode.Open),
                new HerdReproFilter(ReproductionCode.Cycling),
                new HerdReproFilter(ReproductionCode.VeryEarlyPd),
                new HerdReproFilter(ReproductionCode.EarlyPd),
                new HerdReproFilter(ReproductionCode.SuspectPregnant),
                new HerdReproFilter(ReproductionCode.GoodPregnant),
                new HerdReproFilter(ReproductionCode.Pregnant),
                new HerdReproFilter(ReproductionCode.NeedAttentionOpen)
            };

            // Matched by code rather than by instance, because the applied filters are instances
            // from an earlier visit.
            foreach (var filter in ReproFilters)
            {
                filter.IsEnabled = NavigationService.AppliedFilters
                    .OfType<HerdReproFilter>().Any(f => f.ReproductionCode == filter.ReproductionCode);
            }

            // Subscribed only after the initial IsEnabled values are set, so restoring them
            // triggers no evaluations.
            foreach (var reproFilter in ReproFilters)
                reproFilter.PropertyChanged += FilterOnPropertyChanged;
        }

        #region Commands
        public ICommand BackCommand { get; }
        
        public ICommand ClearFiltersCommand { get; }

        public ICommand ApplyFiltersCommand { get; }
        
        #endregion
        public IList<HerdReproFilter> ReproFilters { get; }

        public string FilteredResults
        {
            get => _filteredResults;
            set
            {
                _filteredResults = value;
                RaisePropertyChanged(nameof(FilteredResults));
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
        
            // Computes counts and result text without changing the applied filters.
            EvaluteFilters(false);

            // Uses dairy id 0 when no dairy summary is current.
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // Removing before adding keeps repeated appearances from stacking duplicate handlers.
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            NavigationService.RunFlowAfterTagAssignment += RunFlowAfterTagAssignment;
            
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            _bluetoothHelper.Scanned += OnScanReceivedAsync;
        }

        public override void ViewDisappearing()
        {
            // On iOS the handlers are dropped here already; on all platforms they are also dropped
            // in ViewDisappeared.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
                _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            }

            base.ViewDisappearing();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }

        public override void ViewDisappeared()
        {
           NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            
            // Runs on the thread pool and is not awaited, so closing does not wait for the
            // refresh.
            Task.Run(async () =>
            {
                await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
            });
            
            base.ViewDisappeared();
        }

        #region CommandExecute
        
        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// While true, IsEnabled changes do not trigger evaluation, so clearing the eight filters
        /// costs one pass instead of up to eight.
        /// </summary>
        private bool _suppressEvaluations = false;
        
        private void ClearFiltersCommandExecute()
        {
            _suppressEvaluations = true;
            foreach (var filter in ReproFilters)
                filter.IsEnabled = false;
            _suppressEvaluations = false;
            
            EvaluteFilters(false);
        }

        private void FilterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsEnabled changes count; the FilteredCount notices raised during evaluation
            // pass through here and are ignored, which prevents recursion.
            if (e.PropertyName == nameof(HerdFilterBase.IsEnabled) && !_suppressEvaluations)
                EvaluteFilters(false);
        }
        
        /// <summary>
        /// Enabled filters are combined with OR, and none enabled means the whole herd. Example:
        /// Open and Pregnant enabled in a herd of 10 with 3 open and 4 pregnant gives 7 results.
        /// Each filter's count covers the whole herd, whether or not that filter is enabled.
        /// </summary>
        private void EvaluteFilters(bool apply)
        {
            var appliedFilters = ReproFilters.Where(f => f.IsEnabled).ToList();
            var noFilters = !appliedFilters.Any();
            var cows = NavigationService.Herd.Where(cow => noFilters ||
                                                            appliedFilters.OfType<HerdReproFilter>().Any(f => f.Evaluate(cow)))
                .ToList();

            foreach (var filter in ReproFilters)
                filter.FilteredCount = NavigationService.Herd.Count(filter.Evaluate);
        
            FilteredResults = $"{cows.Count} {LocalizedResources.HerdFilter_Results}";

            if (apply)
            {
                // Only an apply stores the enabled filter instances and the matching cows in the
                // navigation service.
                NavigationService.AppliedFilters.ReplaceWith(ReproFilters.Where(f => f.IsEnabled).ToList());
                NavigationService.FilteredHerd.ReplaceWith(cows);
            }
        }
        
        private async Task ApplyFiltersCommandExecuteasync()
        {
            EvaluteFilters(true);
            await NavigationService.Navigation.Close(this);
        }
        
        private async Task OnScanReceivedAsync(object sender, string electronicId)
        {
            // Locking makes the check and the set one step, so a second scan that arrives while
            // the dialog is open is dropped.
            lock (this)
            {
                if (_alreadyScanned)
                    return;

                _alreadyScanned = true;
            }

            try
            {
                // Opens cow search only when the dialog returns true.
                if (await DisplayTagAssignationDialog(electronicId, _herdService))
                    await NavigationService.Navigation.Navigate<CowSearchViewModel, object>(this);
            }
            finally
            {
                // Reset outside the lock, also when the dialog throws.
                _alreadyScanned = false;
            }
        }
        
        /// <summary>
        /// Every event points the cow card at the herd data. Only DefaultTabsFlow also opens the
        /// cow card, on a background task that is not awaited.
        /// </summary>
        private void RunFlowAfterTagAssignment(object sender, TagAssignationEvent e)
        {
            NavigationService.DataSourceCowcard = DataSourceType.Herd;
            if (e == TagAssignationEvent.DefaultTabsFlow)
                Task.Run(async () => await NavigationService.Navigation.Navigate<CowCardViewModel>());
        }
        #endregion
    }
}
