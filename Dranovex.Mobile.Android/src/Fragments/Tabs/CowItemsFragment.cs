/*
 * Items tab of the cow card. It inflates a bound layout, injects the ExpandableListView and gives
 * it an adapter that shows ViewModel.Items as groups, with each group's Items as children. Data
 * loads only when the tab becomes visible: the UserVisibleHint setter tracks an analytics event,
 * marks this tab as current and starts fetching items.
 */
namespace Dranovex.Mobile.Android.Fragments.Tabs
{
	using global::Android.OS;
	using global::Android.Views;
	using global::Android.Widget;
	using MvvmCross.Binding.BindingContext;
	using MvvmCross.Droid.Support.V4;
	using MvvmCross.Platforms.Android.Binding.BindingContext;
	using Dranovex.Mobile.Android.Adapters;
	using Dranovex.Mobile.Android.Helpers;
	using Dranovex.Mobile.Application.Helpers;
	using Dranovex.Mobile.Application.ViewModels;
	using static Dranovex.Mobile.Application.ViewModels.HerdViewModelBase;

	public class CowItemsFragment : MvxFragment<CowItemsViewModel>
	{
		private CustomPendoHelper _customPendoHelper = CustomPendoHelper.Instance;

		[InjectView(Resource.Id.cowItems)]
		public ExpandableListView ItemCards { get; set; }

		public override View OnCreateView( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState )
		{
			base.OnCreateView( inflater, container, savedInstanceState );

			var view = this.BindingInflate(Resource.Layout.fragment_tab_item_cards, null);
			// Injection must follow inflation and come before ItemCards is used below, or the
			// property is still null.
			Cheeseknife.Inject( this, view );

			// The adapter reads ViewModel.Items live through the resolvers. An out-of-range group
			// reports 0 children, and an out-of-range child resolves to null.
			ItemCards.SetAdapter(new MorpheusExpandableListAdapter<CowItemsSectionViewModel, CowItemViewModel>(ItemCards, Activity, BindingContext as MvxAndroidBindingContext)
			{
				ItemTemplateId = Resource.Layout.listitem_cow_item,
				GroupTemplateId = Resource.Layout.listitem_cow_item_group,
				ItemsSource = ViewModel.Items,
				ChildrenCountResolver = position => {
					return position < ViewModel.Items.Count ? ViewModel.Items[position].Items.Count : 0; //Orientation changes cause this to crash without the bounds check
				},
				ItemResolver = (card, position) => {
					return position < card.Items.Count ? card.Items[position] : null; //Orientation changes cause this to crash without the bounds check
				} 
			});

			return view;
		}
		/// <summary>
		/// Only becoming visible triggers work. Becoming hidden just updates the base hint.
		/// </summary>
		public override bool UserVisibleHint
		{ 
			get { return base.UserVisibleHint; }
			set
			{
				base.UserVisibleHint = value;
				if (value)
				{
					_customPendoHelper.Track(PendoEvents.Event_CowCard_Items_Tab);

					// ViewModel can be null if the hint is set before the fragment is created, and
					// the null-conditional calls then skip. GetItemsAsync is not awaited, so the
					// tab returns before loading ends.
					ViewModel?.SetCurrentCowCardTab(CowCardSegment.Items);
					ViewModel?.GetItemsAsync();
				}
			}
		}
	}
}
