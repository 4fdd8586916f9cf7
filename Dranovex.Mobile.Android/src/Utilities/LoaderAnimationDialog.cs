/*
 * Show builds the dialog content in code and keeps the dialog and the percentage view in fields.
 * Update rewrites that view's text, and Dismiss clears both fields, so an Update outside a
 * Show–Dismiss span does nothing.
 */
using Android.App;
using Android.Widget;
using Dranovex.Mobile.Application.Notifications;
using MvvmCross.Plugin.Color.Platforms.Android;

namespace Dranovex.Mobile.Android.Utilities
{
    /// <summary>
    /// A modal loader: its description and the percentage done, updated while the work runs.
    /// </summary>
    public class LoaderAnimationDialog : ILoaderAnimationView
    {
        private Dialog _dialog;
        private TextView _percentage;

        public void Show(LoaderAnimation loaderAnimation)
        {
            // Any dialog already open is closed first, so at most one is shown at a time.
            Dismiss();
            var context = global::Android.App.Application.Context;
            var layout = new LinearLayout(context) { Orientation = Orientation.Vertical };
            var description = new TextView(context) { Text = loaderAnimation?.Description ?? string.Empty };
            _percentage = new TextView(context) { Text = "0%" };
            // Without a LoaderAnimation, the description stays empty and the default colours stay.
            if (loaderAnimation != null)
            {
                layout.SetBackgroundColor(loaderAnimation.BackgroundColor.ToNativeColor());
                description.SetTextColor(loaderAnimation.DescriptionColor.ToNativeColor());
                _percentage.SetTextColor(loaderAnimation.PercentageColor.ToNativeColor());
            }
            layout.AddView(description);
            layout.AddView(_percentage);
            _dialog = new Dialog();
            _dialog.SetView(layout);
            _dialog.Show();
        }

        public void Update(int percentage)
        {
            // The value is not clamped: 150 shows "150%".
            if (_percentage != null) _percentage.Text = $"{percentage}%";
        }

        public void Dismiss()
        {
            _dialog?.Dismiss();
            _dialog = null;
            _percentage = null;
        }
    }
}
