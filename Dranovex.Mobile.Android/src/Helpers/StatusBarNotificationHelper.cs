/*
 * Builds a notification from a StatusBarNotification's title and text and posts it under an id
 * taken from its type, so a dismissal needs only the type.
 */
using Android.App;
using Android.Content;
using Dranovex.Mobile.Application.Notifications;

namespace Dranovex.Mobile.Android.Helpers
{
    /// <summary>
    /// One status bar notification per notification type, posted through the notification manager.
    /// </summary>
    public class StatusBarNotificationHelper : IStatusBarNotificationHelper
    {
        private readonly ContextWrapper _context;

        public StatusBarNotificationHelper(ContextWrapper context)
        {
            _context = context;
        }

        private NotificationManager Manager => _context.GetSystemService(Context.NotificationService) as NotificationManager;

        public void ShowStatusBarNotification(StatusBarNotification notification)
        {
            // Auto-cancel removes the notification when the user taps it.
            var built = new Notification.Builder(_context)
                .SetContentTitle(notification.Title)
                .SetContentText(notification.Text)
                .SetAutoCancel(true)
                .Build();
            // Using the enum value as the id means a second notification of the same type replaces
            // the first; with no manager, nothing is posted.
            Manager?.Notify((int)notification.Type, built);
        }

        public void DismissStatusBarNotification(NotificationType type) => Manager?.Cancel((int)type);
    }
}
