/*
 * Hosts the dairy selection screen, which has a fixed localized title in the action bar and the
 * dashboard options menu with help feedback hidden. Crash reporting starts each time the activity
 * is created. Pressing back sends the task to the background instead of finishing the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Android.Utilities;
using Dranovex.Mobile.Application;
using AndroidX.AppCompat.App;
using Fabric;
using Crashlytics;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace Dranovex.Mobile.Android.Views
{
	[Activity(Label = "DairyTabsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DairyTabsView : FixedAppCompatActivity<DairyTabsViewModel>
	{
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.dashboard_options, menu);

			var helpAction = menu.FindItem(Resource.Id.action_help_feedback);
			helpAction?.SetVisible(false);

			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Only settings and help are handled here; every other item goes to the base
			// implementation.
			if (item.ItemId == Resource.Id.action_settings)
			{
				ViewModel.GoToAccountSettingsCommand.Execute(null);
				return true;
			}
			if (item.ItemId == Resource.Id.action_help)
			{
				ViewModel.GoToHelpDocumentationCommand.Execute(null);
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		public override void OnBackPressed()
		{
			// With false, the task moves back only when this activity is the task's root;
			// otherwise nothing happens and the back press is swallowed.
			MoveTaskToBack(false);
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

			SetContentView(Resource.Layout.DairyTabsView);

			CustomizeActionBar();

			// This runs after the layout and action bar are set up, on every OnCreate of this
			// activity.
			Fabric.Fabric.With(this, new Fabric.Kit[] { new Crashlytics.Crashlytics() });
			Crashlytics.Crashlytics.HandleManagedExceptions(true);
		}

		private void CustomizeActionBar()
		{
			SupportActionBar.SetDisplayShowCustomEnabled(true);

			// Unlike the info screen, the title here is a constant localized string rather than
			// profile data.
			SupportActionBar.SetCustomView(
				new MorpheusActionBarView(this, LocalizedResources.Dairy_SelectDairy, true),
				new AndroidX.AppCompat.App.ActionBar.LayoutParams(
					ViewGroup.LayoutParams.MatchParent,
					ViewGroup.LayoutParams.MatchParent
				)
			);
		}
	}
}
