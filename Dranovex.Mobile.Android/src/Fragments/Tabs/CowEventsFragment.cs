/*
 * Shows a cow's events as two parallel row layouts, newest event first. When the tab becomes
 * visible it tracks an analytics event, marks Events as the current cow card tab and asks the view
 * model to load the events. The rows are built when the view is created and rebuilt whenever the
 * view model reports that Events changed. The PropertyChanged subscription spans OnCreate to
 * OnDestroy, not the life of one view.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cheeseknife;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.ComponentModel;
using System.Linq;
using Dranovex.Mobile.Android.Adapters;
using Dranovex.Mobile.Android.Helpers;
using Dranovex.Mobile.Android.Utilities;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.ViewModels;

namespace Dranovex.Mobile.Android.Fragments.Tabs
{
    public class CowEventsFragment : MvxFragment<CowEventsViewModel>
    {
        private CustomPendoHelper _customPendoHelper = CustomPendoHelper.Instance;

        [InjectView(Resource.Id.tableItems)]
        public LinearLayout Items { get; set; }

        [InjectView(Resource.Id.tableItemsData)]
        public LinearLayout ItemsData { get; set; }
        

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.fragment_cow_events, null);
            // Injection has to come before LoadItemsData, which clears and fills the injected
            // layouts.
            Cheeseknife.Inject(this, view);

            
            // Shows any events the view model already holds, since an earlier change notification
            // had no view to fill.
            LoadItemsData();
            return view;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Subscribed once per fragment instance; the matching removal is in OnDestroy.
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
                // Loading starts only when the tab turns visible; the null checks cover a hint set
                // before the view model is attached.
                if (value)
                {
                    _customPendoHelper.Track(PendoEvents.Event_CowCard_Events_Tab);
                    ViewModel?.SetCurrentCowCardTab(CowCardSegment.Events);
                    ViewModel?.GetCowEventsAsync();
                }
            }
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the Events property triggers a rebuild; other property changes are ignored.
            if (e.PropertyName == nameof(this.ViewModel.Events))
            {
                LoadItemsData();
            }
        }

        /// <summary>
        /// Clears both layouts, then adds one left row and one data row per event so the two
        /// columns stay aligned by index.
        /// </summary>
        private void LoadItemsData()
        {
            Items.RemoveAllViews();
            ItemsData.RemoveAllViews();

            // Sorted by event date descending, so the newest event is at the top; an empty
            // collection leaves both layouts empty.
            foreach (var eventItem in ViewModel.Events.OrderByDescending(x=>x.Event.EventDate))
            {
                // Only the left column receives the view model's date format, so that is the
                // column where the event date is written.
                Items.AddView(new CowCardEventItemLayout(Context, eventItem, ViewModel.DateFormat));
                ItemsData.AddView(new CowCardEventItemDataLayout(Context, eventItem));
            }
        }
    }
}
