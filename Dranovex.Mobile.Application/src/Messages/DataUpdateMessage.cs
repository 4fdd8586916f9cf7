/*
 * Messenger message telling subscribers that data was updated and whether the app was online.
 */
using MvvmCross.Plugin.Messenger;

namespace Dranovex.Mobile.Application.Messages
{
    public class DataUpdateMessage : MvxMessage
    {
        public DataUpdateMessage(object sender, bool isOnline) : base(sender)
        {
            IsOnline = isOnline;
        }

        public bool IsOnline { get; }
    }
}
