/*
 * Shows a cow's test-day results either as a table or as a chart, swapping one of two pre-inflated
 * layouts into a single scroll container. The table is rebuilt from ViewModel.TestDays, sorted
 * newest first. The chart is recreated from the view model's Graph axis definitions when the graph
 * button is pressed, when HasLactations changes while graphs are shown, or when the graph raises
 * RefreshRequired after an axis selection. The initial mode comes from ShowGraphs, and becoming
 * visible triggers analytics, tab selection and a data load.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cheeseknife;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.ComponentModel;
using System.Linq;
using Dranovex.Mobile.Android.Charts;
using Dranovex.Mobile.Android.Helpers;
using Dranovex.Mobile.Android.Utilities;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.ViewModels;

namespace Dranovex.Mobile.Android.Fragments.Tabs
{
    public class CowTestDaysFragment : MvxFragment<CowTestDaysViewModel>
    {
        /// <summary>
        /// Replaced by a new chart on every RefreshGraph call.
        /// </summary>
        private TestDaysChart _chart;
        /// <summary>
        /// The graph and table layouts are inflated once per OnCreateView and kept, so switching
        /// modes reattaches them instead of inflating again.
        /// </summary>
        private View _graphView;
        private View _tableView;
        private Button _btnYAxis;
        private CustomPendoHelper _customPendoHelper = CustomPendoHelper.Instance;

        [InjectView(Resource.Id.testDayTableButton)]
        public Button BtnTable { get; set; }

        [InjectView(Resource.Id.Graphbutton)]
        public Button BtnGraph { get; set; }

        [InjectView(Resource.Id.cowTestDaysScroll)]
        public LinearLayout LayoutScroll { get; set; }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.fragment_cow_testdays, null);
            Cheeseknife.Inject(this, view);

            // Both layouts are inflated up front; only the one passed to SwapContent is attached
            // at any time.
            _graphView = this.BindingInflate(Resource.Layout.fragment_cow_testdays_graph, null);
            _tableView = this.BindingInflate(Resource.Layout.fragment_cow_testdays_table, null);

            // The Y-axis button belongs to the graph layout, so it is looked up there and not in
            // the fragment's root view.
            _btnYAxis = _graphView.FindViewById<Button>(Resource.Id.btnYAxis);

            BtnTable.Click += BtnTableOnClick;
            BtnGraph.Click += BtnGraphOnClick;
            _btnYAxis.Click += BtnYAxisOnClick;

            // Picks the initial mode from ShowGraphs; choosing the graph here only attaches its
            // layout and does not build a chart.
            if (ViewModel.ShowGraphs)
            {
                SwapContent(_graphView);
            }
            else
            {
                SwapContent(_tableView);
            }

            // The table is filled whatever the initial mode, so its layout already holds rows
            // before the table button is pressed.
            LoadTableData();
            return view;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Subscription lasts from OnCreate to OnDestroy, across view recreation.
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
        }

        public override bool UserVisibleHint
        {
            get => base.UserVisibleHint;
            set
            {
                base.UserVisibleHint = value;
                if (value)
                {
                    // Loading starts only when the tab turns visible; the null checks cover a hint
                    // set before the view model is attached.
                    _customPendoHelper.Track(PendoEvents.Event_CowCard_TestDays_Tab);
                    ViewModel?.SetCurrentCowCardTab(CowCardSegment.TestDays);
                    ViewModel?.GetCowTestDays();
                }
            }
        }

        /// <summary>
        /// Builds a new chart from the current Graph definition and puts it in place of whatever
        /// the chart container held.
        /// </summary>
        private void RefreshGraph()
        {
            var chartLayout = _graphView.FindViewById<LinearLayout>(Resource.Id.cowTestDaysChartLayout);

            var graphViewModel = ViewModel.Graph;
            
            // Only the red, green and blue parts of each axis color are used; FromArgb with three
            // values produces an opaque color.
            var lColor = graphViewModel.LeftAxis.Color;
            var rColor = graphViewModel.RightAxis.Color;
            
            _chart = new TestDaysChart(Context);
            _chart.ApplyAxisDefinition(graphViewModel.LeftAxis, _chart.Axes.Left);
            _chart.ApplyAxisDefinition(graphViewModel.RightAxis, _chart.Axes.Right);

            // The data series for each axis comes from the two arrays of that axis's value tuple,
            // passed in order.
            _chart.AddLine(System.Drawing.Color.FromArgb(lColor.R, lColor.G, lColor.B), 
                Steema.TeeChart.Styles.VerticalAxis.Left, 
                graphViewModel.LeftAxisValues.Item1, 
                graphViewModel.LeftAxisValues.Item2, 
                true);
            _chart.AddLine(System.Drawing.Color.FromArgb(rColor.R, rColor.G, rColor.B), 
                Steema.TeeChart.Styles.VerticalAxis.Right, 
                graphViewModel.RightAxisValues.Item1, 
                graphViewModel.RightAxisValues.Item2, 
                true);

            // Two points with the same x value of 1 draw a vertical segment from 0 up to the left
            // axis maximum, in the left axis color.
            _chart.AddLine(System.Drawing.Color.FromArgb(lColor.R, lColor.G, lColor.B),
                Steema.TeeChart.Styles.VerticalAxis.Left, 
                new double[] { 1d, 1d },
                new [] { 0d,  graphViewModel.LeftAxis.Maximum }, 
                false);

            // Same construction on the right axis: a vertical segment at x value 14 from 0 to the
            // right axis maximum.
            _chart.AddLine(System.Drawing.Color.FromArgb(rColor.R, rColor.G, rColor.B),
                Steema.TeeChart.Styles.VerticalAxis.Right, 
                new[] { 14d, 14d },
                new [] { 0d,  graphViewModel.RightAxis.Maximum }, 
                false);

            // Full width and a fixed height of 800 pixels.
            _chart.LayoutParameters = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                800);

            _chart.Panel.MarginTop = 5d;
            _chart.Panel.MarginLeft = 5d;
            _chart.Panel.MarginRight = 5d;
            _chart.Panel.MarginBottom = 2d;
            // Clearing first keeps exactly one chart in the container after repeated refreshes.
            chartLayout.RemoveAllViews();
            chartLayout.AddView(_chart);
        }

        private void BtnTableOnClick(object sender, EventArgs e)
        {
            // Reloads the table on every switch, so it reflects the current TestDays even if a
            // change was missed.
            SwapContent(_tableView);
            LoadTableData();
        }

        private void BtnGraphOnClick(object sender, EventArgs e)
        {
            // The chart is rebuilt before its layout is shown, so it reflects the current Graph
            // data.
            RefreshGraph();
            SwapContent(_graphView);
        }

        private void BtnYAxisOnClick(object sender, EventArgs e)
        {
            // Removing before adding keeps a single handler even after repeated taps; without
            // this, each tap would add another and every refresh would redraw the chart several
            // times.
            ViewModel.Graph.RefreshRequired -= ViewModelOnRefreshRequired;
            ViewModel.Graph.RefreshRequired += ViewModelOnRefreshRequired;
            ViewModel.ShowAxisSelectionCommand.Execute(null);
        }

        private void SwapContent(View view)
        {
            // The scroll container holds a single child, so adding the new view replaces the
            // previous mode.
            LayoutScroll.RemoveAllViews();
            LayoutScroll.AddView(view);
        }

        private void ViewModelOnRefreshRequired(object sender, EventArgs e)
        {
            RefreshGraph();
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(this.ViewModel.HasLactations))
            {
                // The graph is redrawn only when lactations exist and graph mode is on; otherwise
                // the change is ignored.
                if (ViewModel.HasLactations && ViewModel.ShowGraphs)
                {
                    RefreshGraph();
                }
            }
            // A separate check, not an else, so each property is handled on its own.
            if (e.PropertyName == nameof(this.ViewModel.TestDays))
            {
                LoadTableData();
            }
        }

        /// <summary>
        /// Works on the kept table layout whether or not it is currently attached, so the table
        /// stays current while the graph is shown.
        /// </summary>
        private void LoadTableData()
        {
            var tableTest = _tableView.FindViewById<LinearLayout>(Resource.Id.cowTestdaysTableLayout1);
            var tableData = _tableView.FindViewById<LinearLayout>(Resource.Id.cowTestdaysTableLayoutData1);

            tableTest.RemoveAllViews();
            tableData.RemoveAllViews();
            
            // Newest test date first; each test day adds one row to each column so the two stay
            // aligned by index.
            foreach (var testDay in ViewModel.TestDays.OrderByDescending(x => x.TestDay.TestDate))
            {
                tableTest.AddView(new CowCardTestDayItemLayout(Context, testDay, ViewModel.DateFormat));
                tableData.AddView(new CowCardTestDaysItemDataLayout(Context, testDay));
            }
        }
    }
}
