/*
 * Shows the details of one dairy profile from the view model, with buttons that call its phone
 * number or open its website and a dialog that confirms declining an invite. OnCreate sets the
 * layout and injects the buttons. It then builds the decline dialog and binds the call and website
 * buttons to view-model commands, in that order. The view model raises ConfirmationRequired to
 * open the dialog, and the dialog's confirm button runs DeclineInviteCommand. The options menu
 * reuses the dashboard menu with the help-feedback item hidden.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Android.Utilities;
using Dranovex.Mobile.Application;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using Cheeseknife;

namespace Dranovex.Mobile.Android.Views
{
	[Activity(Label = "DairyInfoView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DairyInfoView : FixedAppCompatActivity<DairyInfoViewModel>
	{
		/// <summary>
		/// Created once in OnCreate and shown again each time ConfirmationRequired fires.
		/// </summary>
		private MorpheusDialog _confirmDeclineDialog;

		/// <summary>
		/// These injected properties stay null until Cheeseknife.Inject runs in OnCreate.
		/// </summary>
		[InjectView(Resource.Id.btn_make_call)]
		public Button BtnMakeCall { get; set; }

		[InjectView(Resource.Id.btn_visit_website)]
		public Button BtnVisitWebsite { get; set; }

        [InjectView(Resource.Id.btn_cancel_request)]
        public Button BtnCancelRequest { get; set; }

        [InjectView(Resource.Id.btn_decline_invite)]
        public Button BtnDeclineInvite { get; set; }

        public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.dashboard_options, menu);

			var helpAction = menu.FindItem(Resource.Id.action_help_feedback);
			// If the inflated menu has no such item, the null-conditional call does nothing.
			helpAction?.SetVisible(false);

			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.action_settings:
					ViewModel.GoToAccountSettingsCommand.Execute(null);
					return true;
				case Resource.Id.action_help:
					ViewModel.GoToHelpDocumentationCommand.Execute(null);
					return true;
				// The up arrow enabled in OnCreate arrives with the platform Home id, and
				// BackCommand handles it instead of the default navigation.
				case global::Android.Resource.Id.Home:
					ViewModel.BackCommand.Execute(null);
					return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

			SetContentView(Resource.Layout.DairyInfoView);

			// Must come after SetContentView, because the views are looked up in the layout just
			// set; the PaintFlags lines below would otherwise dereference null buttons.
			Cheeseknife.Cheeseknife.Inject(this);

			// Underline the text buttons
			BtnCancelRequest.PaintFlags = BtnCancelRequest.PaintFlags | PaintFlags.UnderlineText;
			BtnDeclineInvite.PaintFlags = BtnDeclineInvite.PaintFlags | PaintFlags.UnderlineText;

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			CustomizeActionBar();

			_confirmDeclineDialog = new MorpheusDialog(this)
			{
				Title = LocalizedResources.Dairy_InviteDeclineInvitation,
				Message = LocalizedResources.Dairy_InviteDeclineInvitationQuestion,
				CancelText = LocalizedResources.Misc_Cancel,
				ConfirmText = LocalizedResources.Dairy_InviteDecline,
				ConfirmCommand = ViewModel.DeclineInviteCommand
			};

			// The dialog is set to show without its title.
			_confirmDeclineDialog.ShowDialogTitle(false);

			// Create Data Binding
			var set = this.CreateBindingSet<DairyInfoView, DairyInfoViewModel>();

            // The parameter is read once, while the binding is set up, so Profile and its Model
            // must already be non-null when OnCreate runs.
            set.Bind(BtnMakeCall)
                .To(vm => vm.MakeCallCommand)
                .CommandParameter(ViewModel.Profile.Model.PhoneNumber);

			set.Bind(BtnVisitWebsite)
				.To(vm => vm.VisitWebsiteCommand)
				.CommandParameter(ViewModel.Profile.Model.WebsiteUrl);

			set.Apply();

			// Subscribed only after the dialog exists, so the handler never finds it null.
			ViewModel.ConfirmationRequired += ViewModelOnConfirmationRequired;
		}

        private void ViewModelOnConfirmationRequired(object sender, System.EventArgs eventArgs)
		{
			_confirmDeclineDialog.Show();
		}

		private void CustomizeActionBar()
		{
			SupportActionBar.SetDisplayShowCustomEnabled(true);
		
			// The title shown is the profile's name, and the custom view fills the whole action
			// bar.
			SupportActionBar.SetCustomView(
				new MorpheusActionBarView(this, ViewModel.Profile.Model.Name, true),
				new AndroidX.AppCompat.App.ActionBar.LayoutParams(
					ViewGroup.LayoutParams.MatchParent,
					ViewGroup.LayoutParams.MatchParent
				)
			);
		}
    }
}
