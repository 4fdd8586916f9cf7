/*
 * Shows a status bar notification; dismissal takes a NotificationType, not a notification
 * instance.
 */
namespace Dranovex.Mobile.Application.Notifications
{
    public interface IStatusBarNotificationHelper
    {
        void ShowStatusBarNotification(StatusBarNotification notification);
        void DismissStatusBarNotification(NotificationType type);
    }
}
