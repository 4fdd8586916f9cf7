/*
 * Drives the test-days tab of a cow card: it fetches the current cow's test days through the herd
 * service, shows them newest first as table rows, and feeds a two-axis graph. The left axis is
 * always milk. The right axis comes from the static selection on CowTestDaysAxisSelectionViewModel
 * and is changed through ChangeRightAxis when that screen confirms. _currentCowId remembers which
 * cow was last loaded, so reappearing for the same cow skips a refetch. ShowGraphs switches
 * between the table and the graph.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Graphs;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Xamarin.Essentials;
using static Dranovex.Mobile.Application.Extensions.UnitsExtensions;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowTestDaysViewModel : HerdViewModelBase, IExtendedMvxPagedViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IHerdService _herdService;
        /// <summary>
        /// Set only by a load that got a result, and 0 until then, so the first appearance fetches
        /// unless the cow's Id is 0.
        /// </summary>
        private ulong _currentCowId;
        private bool _showGraphs;
        private string _title;
        private bool _hasLactations;

        public CowTestDaysViewModel(IMorpheusNavigationService navigationService, IHerdService herdService, IMvxMessenger messenger) : base(navigationService, messenger)
        {
            _navigationService = navigationService;
            APIClientService = _herdService = herdService;            
            TestDays = new MorpheusObservableCollection<CowTestDayViewModel>();

            // TestDays is still empty here, so both value arrays start empty until GetCowTestDays
            // fills the list.
            Graph = new GraphViewModel
            {
                LeftAxis = TestDaysChartDefinition.Axes.Milk,
                RightAxis = CowTestDaysAxisSelectionViewModel.SelectedAxis,
                LeftAxisValues = GetValuesForAxis(TestDaysChartDefinition.Axes.Milk),
                RightAxisValues = GetValuesForAxis(CowTestDaysAxisSelectionViewModel.SelectedAxis)
            };

            ShowAxisSelectionCommand = new MvxCommand(ShowAxisSelectionCommandExecute);            
            ShowGraphCommand = new MvxCommand(ShowGraphCommandExecute);
            ShowTableCommand = new MvxCommand(ShowTableCommandExecute);
        }

        public CowCardSegmentItem Segment => new CowCardSegmentItem(CowCardSegment.TestDays, LocalizedResources.Navigation_Herd_Tests);
        public string PagedViewId => nameof(CowTestDaysViewModel);
        public bool ShowGraphs
        {
            get => _showGraphs;
            set
            {
                _showGraphs = value;
                RaisePropertyChanged(nameof(ShowGraphs));
            }
        }
        public ICommand ShowGraphCommand { get; }
        public ICommand ShowTableCommand { get; }
        public ICommand ShowAxisSelectionCommand { get; }
        public MvxObservableCollection<CowTestDayViewModel> TestDays { get; }
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public bool HasLactations
        {
            get => _hasLactations;
            set
            {
                _hasLactations = value;
                RaisePropertyChanged(nameof(HasLactations));
            }
        }

        public GraphViewModel Graph { get; }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            // Only a different cow triggers a fetch; returning to the same cow keeps the data
            // already shown.
            if (_currentCowId != _navigationService.CurrentCow.Cow.Id)
            {
                await GetCowTestDays();
            }
        }

        /// <summary>
        /// Called by CowTestDaysAxisSelectionViewModel on confirm; the values are recomputed from
        /// the current TestDays before Refresh.
        /// </summary>
        internal void ChangeRightAxis(AxisDefinition axis)
        {
            Graph.RightAxis = axis;
            Graph.RightAxisValues = GetValuesForAxis(axis);
            Graph.Refresh();
        }

        protected override async void OnCowChanged()
        {
            // On Android a cow change is ignored unless the test-days tab is showing;
            // _currentCowId then stays on the old cow, so ViewAppearing fetches once this tab is
            // shown.
            if (DeviceInfo.Platform == DevicePlatform.Android && _navigationService.CurrentCowCardTab != CowCardSegment.TestDays)
            {
                return;
            }

            base.OnCowChanged();
            await GetCowTestDays();
        }

        public async Task GetCowTestDays()
        {
            try
            {
                _navigationService.FirebaseTracker.AddLog($"{nameof(CowTestDaysViewModel)} - Refreshing Cow TestDays", PriorityLevel.Trace, Tags.Trace);

                // A null result from RunSafe marks NoInformationAvailable and ends the load
                // without touching the list.
                var testDaysResult = await this.RunSafe(() => _herdService.FetchCowTestDaysAsync(
                    _navigationService.CurrentDairySummary.Id,
                    _navigationService.CurrentCow.Cow.Id));

                NoInformationAvailable = testDaysResult == null;

                if (NoInformationAvailable)
                {
                    return;
                }

                // A cow with no current lactation gets an empty list and the empty state, and its
                // id is remembered so reappearing does not refetch.
                if (_navigationService.CurrentCow.Cow.CurrentLactation == 0)
                {
                    TestDays.Clear();
                    _currentCowId = _navigationService.CurrentCow.Cow.Id;
                    ShowEmptyState = true;
                    return;
                }

                // Newest test date comes first, and Id breaks ties between tests on the same date.
                var testDays = testDaysResult.SuccessValue.OrderByDescending(e => e.TestDate).ThenByDescending(e => e.Id);
                Title = string.Format(LocalizedResources.Herd_TestDays_Title, _navigationService.CurrentCow.Cow.CurrentLactation);
                lock (this)
                {
                    // Both Android and iOS recycle views. So we need to set the list in memory and raise only 1 event to avoid inconsistencies
                    TestDays.ReplaceWith(testDays.Select(td => new CowTestDayViewModel(td)));
                    ShowEmptyState = !TestDays.Any();
                    PublishDataUpdate(testDaysResult.IsOnlineResult);
                    _currentCowId = _navigationService.CurrentCow.Cow.Id;
                    // The graph reloads from the static selection, so a right axis chosen while
                    // viewing a previous cow carries over.
                    Graph.RightAxis = CowTestDaysAxisSelectionViewModel.SelectedAxis;
                    Graph.LeftAxisValues = GetValuesForAxis(TestDaysChartDefinition.Axes.Milk);
                    Graph.RightAxisValues = GetValuesForAxis(CowTestDaysAxisSelectionViewModel.SelectedAxis);
                }
            }
            finally
            {
                // Runs on early returns and exceptions as well, so HasLactations follows the
                // current cow's lactation number after every attempt.
                HasLactations = _navigationService.CurrentCow.Cow.CurrentLactation > 0;
                await RaisePropertyChanged(nameof(HasLactations));
                RaisePropertyChanged(nameof(TestDays));
            }

        }

        private Tuple<Array, Array> GetValuesForAxis(AxisDefinition axis)
        {
            // The graph shows at most 14 points, with x values 1..n; for example, 20 test days
            // give x values 1 to 14.
            int testDaysDisplayed = Math.Min(TestDays.Count, 14);

            Array xValues = Enumerable.Range(0, testDaysDisplayed).Select(i => i + 1).ToArray();

            // Sorted oldest first, the reverse of the table, and then truncated, so with more than
            // 14 tests the graph shows the 14 oldest.
            decimal[] yValues = TestDays
                .OrderBy(t => t.TestDay.TestDate)
                .Select(t => GetValueForAxis(t, (TestDaysChartDefinition.Axis)axis.Id))
                .Take(testDaysDisplayed).ToArray();

            // For some reason the 10th component leaves a 0 value at the end, no matter what I do
            // Most likely this is a bug with Cartesian library, so we remove the zero value in such case, which doesn't seem
            // to be affecting (much) the graph
            if (yValues.Any() && yValues.Last() == 0)
                yValues = yValues.Take(yValues.Length - 1).ToArray();

            // If the last y value was 0 it has been dropped, so y can hold one fewer element than
            // x, such as 13 against 14. An empty list yields two empty arrays.
            return new Tuple<Array, Array>(xValues, yValues);
        }
               
        /// <summary>
        /// Maps an axis id to the matching test-day field as a decimal; any value not listed, milk
        /// included, falls to the default and returns milk weight in the user's units.
        /// </summary>
        private decimal GetValueForAxis(CowTestDayViewModel testDay, TestDaysChartDefinition.Axis axis)
        {
            switch (axis)
            {
                case TestDaysChartDefinition.Axis.FatPercentage:
                    return testDay.TestDay.PercentFat;
                case TestDaysChartDefinition.Axis.ProteinPercentage:
                    return testDay.TestDay.PercentProtein;
                case TestDaysChartDefinition.Axis.FatCorrectedMilk:
                    return (decimal)testDay.TestDay.FatCorrectedMilkWeight.WeightInUserSystem();
                case TestDaysChartDefinition.Axis.ProjectedMilkProduction:
                    return (decimal)testDay.TestDay.MatureEquivalentMilk.WeightInUserSystem();
                case TestDaysChartDefinition.Axis.RelativeValue:
                    return (decimal)testDay.TestDay.RelativeValue;
                case TestDaysChartDefinition.Axis.SomaticCellCountLinearScore:
                    return testDay.TestDay.LogSomaticCellCount;
                case TestDaysChartDefinition.Axis.MilkUreaNitrogen:
                    return testDay.TestDay.MilkUreaNitrogen;
                default:
                    // Milk
                    return testDay.TestDay.MilkWeight.WeightInUserSystem();
            }
        }

        /// <summary>
        /// Passes this view model as the parameter, which the selection screen's Prepare stores to
        /// read RightAxis and later call ChangeRightAxis.
        /// </summary>
        private void ShowAxisSelectionCommandExecute() => _navigationService.Navigation.Navigate<CowTestDaysAxisSelectionViewModel, CowTestDaysViewModel>(this);
        private void ShowTableCommandExecute() => ShowGraphs = false;
        private void ShowGraphCommandExecute() => ShowGraphs = true;
    }
}
