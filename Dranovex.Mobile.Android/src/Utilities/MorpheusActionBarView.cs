/*
 * Builds a custom action bar header by inflating a layout and filling in a title, an optional
 * network icon and a date or status area, all driven by a shared header view model resolved from
 * the MvvmCross container. The constructor inflates and configures the child views through
 * InitView, optionally restyles them for the quarter display, then subscribes to the view model's
 * PropertyChanged. Changes to connectivity, the subtitle or the up-to-date flag re-run the
 * matching setup method, so every setup method must tolerate being called many times. The
 * subscription is dropped on detach and restored on attach.
 */
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Dranovex.Mobile.Application;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.Themes.Interface;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;

namespace Dranovex.Mobile.Android.Utilities
{
    public class MorpheusActionBarView : FrameLayout
    {
        private readonly Context _context;
        private readonly string _title;
        private readonly bool _showNetworkStatus;
        private readonly bool _showRefreshDate;
        private readonly bool _showUpToDate;

        /// <summary>
        /// Both the view model and the theme are resolved in field initializers, which run before
        /// the constructor body, so InitView can already read them.
        /// </summary>
        private MorpheusHeaderViewModel ViewModel { get; } = Mvx.IoCProvider.Resolve<MorpheusHeaderViewModel>();
        private readonly ITheme _theme = Mvx.IoCProvider.Resolve<ITheme>();

        private View _view;
        private ImageView _viewNetworkIcon;
        private TextView _viewTitle;
        private ImageView _viewRefreshDateIcon;
        private TextView _viewRefreshDate;
        private LinearLayout _viewContainerDate;

        public MorpheusActionBarView(Context context, string title, bool showNetworkStatus = false, bool showRefreshDate = false, bool showUpToDate = true, bool showInQuarter = false, string customSubtitle = "") : base(context)
        {
            _context = context;
            _title = title;
            _showNetworkStatus = showNetworkStatus;
            _showRefreshDate = showRefreshDate;
            _showUpToDate = showUpToDate;

            // InitView has to run first because it inflates the layout and fills the child-view
            // fields that the quarter styling below dereferences.
            InitView();

            // When in Quarter 3, the header is styled in the same way as the spine view so that the quarters
            // are graphically the same.
            // This means:
            // - black text for the title
            // - dark gray text for the period
            if (showInQuarter)
            {
                _viewTitle.SetTextColor(_theme.Black.ToNativeColor());
                _viewRefreshDate.SetTextColor(_theme.DarkGray.ToNativeColor());
                _viewRefreshDate.Visibility = ViewStates.Visible;
                _viewRefreshDateIcon.Visibility = ViewStates.Gone;
                _viewContainerDate.Visibility = ViewStates.Visible;
                // The custom subtitle replaces any text InitView set, though a later Subtitle
                // change handled by SetupTimestampView can overwrite it again.
                _viewRefreshDate.Text = customSubtitle;
            }

            // The handler is removed when the view leaves the window and added again when it returns.
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Removing before adding keeps exactly one subscription, because the constructor has
            // already subscribed before the first attach.
            ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
        }

        protected override void OnDetachedFromWindow()
        {
            ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            base.OnDetachedFromWindow();
        }

        private void InitView()
        {
            _view = GetView();

            // A null or empty title leaves whatever text the layout itself defines.
            if (!string.IsNullOrEmpty(_title))
            {
                _viewTitle.Text = _title;
            }

            if (!_showNetworkStatus)
            {
                _viewNetworkIcon.Visibility = ViewStates.Gone;
            }

            if (!_showRefreshDate)
            {
                _viewContainerDate.Visibility = ViewStates.Gone;
            }

            SetupNetworkView();

            // When the data is up to date the timestamp setup is skipped, and
            // SetupWarningDataNotUpToDate below shows the up-to-date badge instead.
            if (!ViewModel.IsDC305UpToDate)
            {
                SetupTimestampView();
            }

            SetupWarningDataNotUpToDate();

            AddView(_view);
        }

        private void SetupNetworkView()
        {
            if (!_showNetworkStatus)
            {
                _viewNetworkIcon.Visibility = ViewStates.Gone;
                return;
            }

            // Picks the drawable from the current connectivity flag, and is re-run whenever
            // IsConnected changes.
            int resId = ViewModel.IsConnected ? Resource.Drawable.network_enabled : Resource.Drawable.network_not_available;
            _viewNetworkIcon.SetImageResource(resId);
        }

        private void SetupTimestampView()
        {
            if (!ViewModel.IsDC305UpToDate)
            {
                if (!_showRefreshDate)
                {
                    _viewContainerDate.Visibility = ViewStates.Gone;
                    return;
                }

                // The subtitle is parsed as HTML; a blank subtitle leaves the old text but hides
                // the whole date container, so a subtitle of " " ends with the container Gone.
                if (!string.IsNullOrWhiteSpace(ViewModel.Subtitle))
                {
                    _viewRefreshDate.TextFormatted = Html.FromHtml(ViewModel.Subtitle);
                }
                _viewContainerDate.Visibility = string.IsNullOrWhiteSpace(ViewModel.Subtitle)
                    ? ViewStates.Gone
                    : ViewStates.Visible;
            }
            else
            {
                SetupWarningDataNotUpToDate();
            }
        }

        private void SetupWarningDataNotUpToDate()
        {
            // This acts only when the data is up to date and the badge is allowed; when the
            // condition is false nothing is reset, so earlier styling stays in place.
            if (ViewModel.IsDC305UpToDate && _showUpToDate)
            {
                _viewRefreshDate.Text = LocalizedResources.DC305_UpToDate_Title;
                _viewRefreshDate.SetBackgroundResource(Resource.Drawable.layout_border);
                _viewRefreshDate.SetTextColor(_theme.White.ToNativeColor());
                _viewContainerDate.Visibility = ViewStates.Visible;
                _viewRefreshDateIcon.Visibility = ViewStates.Gone;

                // Unsubscribing first keeps click handlers from stacking when this method runs
                // again on later property changes.
                _viewContainerDate.Click -= ViewContainerDate_Click;
                _viewContainerDate.Click += ViewContainerDate_Click;
            }
        }

        private void ViewContainerDate_Click(object sender, EventArgs e)
        {
            ViewModel.ShowWarningDC305UpToDate();
        }

        private View GetView()
        {
            // The layout is inflated with no root, and InitView attaches it later with AddView.
            View view = LayoutInflater.FromContext(_context).Inflate(Resource.Layout.layout_morpheus_action_bar, null);

            _viewContainerDate = view.FindViewById<LinearLayout>(Resource.Id.layoutRefreshDate);
            _viewNetworkIcon = view.FindViewById<ImageView>(Resource.Id.imageNetwork);
            _viewTitle = view.FindViewById<TextView>(Resource.Id.textTitle);
            _viewRefreshDateIcon = view.FindViewById<ImageView>(Resource.Id.imageRefreshDate);
            _viewRefreshDate = view.FindViewById<TextView>(Resource.Id.textRefreshDate);

            return view;
        }

        /// <summary>
        /// Each of the three property names maps to one setup method, and every other property
        /// change is ignored.
        /// </summary>
        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.IsConnected))
            {
                SetupNetworkView();
            }

            if (e.PropertyName == nameof(ViewModel.Subtitle))
            {
                SetupTimestampView();
            }

            if (e.PropertyName == nameof(ViewModel.ShowUpToDateDC305))
            {
                SetupWarningDataNotUpToDate();
            }
        }
    }
}
