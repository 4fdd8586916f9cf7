/*
 * Describes one toast as NotificationHelper builds it: its type, which drives auto-dismiss timing,
 * its two colors and its message text.
 */
using System;
using MvvmCross.UI;

namespace Dranovex.Mobile.Application.Notifications
{
    public class ToastNotification
    {
        public NotificationType Type { get; set; }
        public MvxColor BackgroundColor { get; set; }
        public MvxColor ForegroundColor { get; set; }

        public string Message { get; set; }
    }
}
