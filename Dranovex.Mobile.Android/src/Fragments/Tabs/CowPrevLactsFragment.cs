/*
 * Previous Lactations tab of the cow card. It fills two parallel LinearLayouts by hand, one label
 * row and one data row per lactation, with the newest lactation first. The layouts are rebuilt
 * when the view is created and whenever the view model raises a change for "Items". Becoming
 * visible tracks an event, marks the tab as current and starts the fetch, whose result arrives
 * through that change notification.
 */
namespace Dranovex.Mobile.Android.Fragments.Tabs
{
	using System.ComponentModel;
	using System.Linq;
	using global::Android.OS;
	using global::Android.Views;
	using global::Android.Widget;
	using MvvmCross.Binding.BindingContext;
	using MvvmCross.Droid.Support.V4;
	using MvvmCross.Platforms.Android.Binding.BindingContext;
	using Dranovex.Mobile.Android.Helpers;
	using Dranovex.Mobile.Android.Utilities;
	using Dranovex.Mobile.Application.Helpers;
	using Dranovex.Mobile.Application.ViewModels;
	using static Dranovex.Mobile.Application.ViewModels.HerdViewModelBase;

	public class CowPrevLactsFragment : MvxFragment<CowPrevLactsViewModel>
	{
		private CustomPendoHelper _customPendoHelper = CustomPendoHelper.Instance;
		/// <summary>
		/// Holds one label row per lactation, kept in the same order as ItemsData.
		/// </summary>
		[InjectView(Resource.Id.cowPrevLactItems)]
		public LinearLayout Items { get; set; }

		[InjectView(Resource.Id.cowPrevLactItemsData)]
		public LinearLayout ItemsData { get; set; }

		public override View OnCreateView( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState )
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			var view = this.BindingInflate(Resource.Layout.fragment_tab_prevlacts, null);
			Cheeseknife.Inject( this, view );
			// Fills the rows from whatever Items holds right now, which may be empty. Fetched data
			// arrives later through a property change.
			LoadItemsData();
			return view;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The handler is subscribed here and removed in OnDestroy, so its lifetime matches the
			// fragment's.
			ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
		}

		public override bool UserVisibleHint
		{ 
			get { return base.UserVisibleHint; }
			set
			{
				base.UserVisibleHint = value;
				if (value)
				{
					_customPendoHelper.Track(PendoEvents.Event_CowCard_PrevLacts_Tab);

					ViewModel?.SetCurrentCowCardTab(CowCardSegment.PrevLacts);
					ViewModel?.GetCowPrevLactsAsync();
				}
			}
		}

		private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// This string must match the view model property name exactly, or the rows stop
			// refreshing.
			if (e.PropertyName == "Items")
				LoadItemsData();
		}

		private void LoadItemsData()
		{
			// Both layouts are cleared first, so a repeated load replaces rows instead of
			// appending duplicates.
			Items.RemoveAllViews();
			ItemsData.RemoveAllViews();

			// Sorts by lactation number, highest first. For example, lactations 1, 3, 2 come out
			// as 3, 2, 1. Both layouts receive this same order, so label and data rows line up by
			// index.
			foreach (var item in ViewModel.Items.OrderByDescending(x => x.PrevLact.Lactation))
			{
				Items.AddView(new CowCardLactItemLayout(Context, item));
				// Each data row gets the view model's DateFormat for its dates.
				ItemsData.AddView(new CowCardLactsItemDataLayout(Context, item, ViewModel.DateFormat));
			}
		}
	}
}
