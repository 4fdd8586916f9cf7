/*
 * Shows a cow's daily milk records as two parallel row layouts, with a header whose text comes
 * from the view model's LastDate. When the tab becomes visible it tracks an analytics event, marks
 * Daily as the current cow card tab and asks the view model to fetch the data. The rows are
 * rebuilt from ViewModel.Items when the view is created and again each time the view model reports
 * that Items changed. The PropertyChanged subscription spans OnCreate to OnDestroy, so it outlives
 * any single inflated view.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cheeseknife;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.ComponentModel;
using Resources = Dranovex.Mobile.Application.LocalizedResources;
using Dranovex.Mobile.Android.Helpers;
using Dranovex.Mobile.Android.Utilities;
using Dranovex.Mobile.Application.Converters;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Android.Fragments.Tabs
{
    public class CowDailyFragment : MvxFragment<CowDailyViewModel>
    {
        /// <summary>
        /// Shared helper instance, used here only to record the tab-shown event.
        /// </summary>
        private CustomPendoHelper _customPendoHelper = CustomPendoHelper.Instance;
        /// <summary>
        /// Resolved once when the fragment is constructed and handed to every row layout built in
        /// LoadItemsData.
        /// </summary>
        private ITheme _theme = Mvx.IoCProvider.Resolve<ITheme>();
        private IMvxAndroidCurrentTopActivity _topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

        [InjectView(Resource.Id.tableItems)]
        public LinearLayout Items { get; set; }

        [InjectView(Resource.Id.tableItemsData)]
        public LinearLayout ItemsData { get; set; }

        [InjectView(Resource.Id.headerLastDate)]
        public TextView TextViewDailyHeader { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Views must be injected before LoadItemsData runs, because it clears and fills the
            // injected Items and ItemsData layouts.
            var view = this.BindingInflate(Resource.Layout.fragment_cow_daily, null);
            Cheeseknife.Inject(this, view);

            var bindingSet = this.CreateBindingSet<CowDailyFragment, CowDailyViewModel>();

            // Header text passes through FormatDates, so an unset LastDate (MinValue) shows as an
            // empty header rather than a date range.
            bindingSet.Bind(TextViewDailyHeader)
                .To(vm => vm.LastDate)
                .WithConversion(new ExpressionConverter<DateTimeOffset, string>(FormatDates));

            bindingSet.Apply();

            // Fills the rows from whatever Items already holds, because a change raised before
            // this view existed did not reach any layout.
            LoadItemsData();
            return view;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Subscribed in OnCreate rather than OnCreateView, so a recreated view keeps a single
            // subscription; it is removed in OnDestroy.
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Items rebuilds the rows; the header follows LastDate through the
            // binding instead.
            if (e.PropertyName == nameof(this.ViewModel.Items))
            {
                LoadItemsData();
            }
        }

        /// <summary>
        /// Both layouts are cleared and then receive one row per item in the same order, so row i
        /// on the left lines up with row i of the data layout; an empty Items leaves both layouts
        /// empty.
        /// </summary>
        private void LoadItemsData()
        {
            Items.RemoveAllViews();
            ItemsData.RemoveAllViews();

            foreach (var dailyMilk in ViewModel.Items)
            {
                Items.AddView(new CowCardDailyItemLayout(Context, dailyMilk, _theme));
                ItemsData.AddView(new CowCardDailyItemDataLayout(Context, dailyMilk, _theme, _topActivity));
            }
        }

        public override bool UserVisibleHint
        {
            get => base.UserVisibleHint;
            set
            {
                // The base value is stored first, then the load runs only when the tab turns
                // visible; hiding the tab does nothing else.
                base.UserVisibleHint = value;
                if (value)
                {
                    _customPendoHelper.Track(PendoEvents.Event_CowCard_Daily_Tab);
                    // Null-conditional calls because the hint can be set before a view model is
                    // attached, in which case tracking still happens but no load starts.
                    ViewModel?.SetCurrentCowCardTab(CowCardSegment.Daily);
                    ViewModel?.GetCowDailyMilkProductionAsync();
                }
            }
        }

        /// <summary>
        /// Builds a range covering the seven days before the given date up to that date, fills the
        /// localized title format with both values and upper-cases the result invariantly.
        /// </summary>
        private string FormatDates(DateTimeOffset date)
        {
            // DateTimeOffset.MinValue is treated as no date and yields an empty string.
            if (!date.Equals(DateTimeOffset.MinValue))
            {
                return string.Format(Resources.Herd_DailyMilk_Title, date.AddDays(-7), date).ToUpperInvariant();
            }
            return string.Empty;
        }
    }
}
