/*
 * Messenger message announcing a new package, with a notification count that defaults to zero.
 */
using MvvmCross.Plugin.Messenger;

namespace Dranovex.Mobile.Application.Messages
{
    public class NewPackageMessage : MvxMessage
    {
        public NewPackageMessage(object sender, int notificationCount = 0) : base(sender)
        {
            NotificationCount = notificationCount;
        }

        public int NotificationCount { get; }
    }
}
