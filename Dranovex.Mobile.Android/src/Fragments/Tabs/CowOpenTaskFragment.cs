/*
 * Open Tasks tab of the cow card. It inflates the bound events layout, whose bindings draw
 * everything. Tasks are fetched only when the tab becomes visible, after an analytics event is
 * tracked and the view model is told this tab is current.
 */
namespace Dranovex.Mobile.Android.Fragments.Tabs
{
	using global::Android.OS;
	using global::Android.Views;
	using MvvmCross.Binding.BindingContext;
	using MvvmCross.Binding.Extensions;
	using MvvmCross.Droid.Support.V4;
	using MvvmCross.Platforms.Android.Binding.BindingContext;
	using Dranovex.Mobile.Android.Adapters;
	using Dranovex.Mobile.Android.Helpers;
	using Dranovex.Mobile.Application.Helpers;
	using Dranovex.Mobile.Application.ViewModels;
	using Dranovex.Mobile.Application.ViewModels.Tasks;

	using static Dranovex.Mobile.Application.ViewModels.HerdViewModelBase;

	public class CowOpenTaskFragment : MvxFragment<CowOpenTasksViewModel>
	{
		private CustomPendoHelper _customPendoHelper = CustomPendoHelper.Instance;

		public override View OnCreateView( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState )
		{
			base.OnCreateView( inflater, container, savedInstanceState );

			// The layout is inflated with a null root. Its bindings resolve against this
			// fragment's binding context.
			var view = this.BindingInflate( Resource.Layout.fragment_tab_events, null );
			Cheeseknife.Inject( this, view );

			return view;
		}

		public override bool UserVisibleHint
		{
			get { return base.UserVisibleHint; }
			set
			{
				base.UserVisibleHint = value;
				// Setting the hint to false only updates the base value. No fetch or tracking
				// happens then.
				if( value )
				{
					_customPendoHelper.Track( PendoEvents.Event_CowCard_Tasks_Tab );

					ViewModel?.SetCurrentCowCardTab( CowCardSegment.OpenTasks );
					// ViewModel may still be null here, and the null-conditional then skips the
					// calls. The fetch is started but not awaited.
					ViewModel?.GetCowOpenTasksAsync( );
				}
			}
		}
	}
}
