/*
 * Plain data for a status bar notification: its type, title and body text.
 */
namespace Dranovex.Mobile.Application.Notifications
{
    public class StatusBarNotification
    {
        public NotificationType Type { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
    }
}
