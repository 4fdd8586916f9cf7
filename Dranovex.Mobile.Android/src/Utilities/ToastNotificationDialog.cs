using Android.Widget;
using Dranovex.Mobile.Application.Notifications;

namespace Dranovex.Mobile.Android.Utilities
{
    /// <summary>
    /// Shows the app's toast notifications (info, error, no connection, scanner on/off ...).
    /// </summary>
    public class ToastNotificationDialog : IToastNotificationView
    {
        private Toast _toast;

        public void Show(ToastNotification notification)
        {
            if (notification == null) return;
            _toast = Toast.MakeText(global::Android.App.Application.Context, $"{notification.Type}: {notification.Message}", ToastLength.Long);
            _toast.Show();
        }

        public void Dismiss() => _toast = null;
    }
}
