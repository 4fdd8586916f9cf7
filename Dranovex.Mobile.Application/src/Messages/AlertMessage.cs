using MvvmCross.Plugin.Messenger;

namespace Dranovex.Mobile.Application.Messages
{
    /// <summary>
    /// Whether a screen shows or hides its alert message.
    /// </summary>
    public enum AlertMessageAction
    {
        ShowMessage,
        HideMessage
    }

    /// <summary>
    /// A message a screen shows (or hides) over its content, e.g. while a tag is being looked up.
    /// </summary>
    public class AlertMessage : MvxMessage
    {
        public AlertMessage(object sender, string message, AlertMessageAction action = AlertMessageAction.ShowMessage) : base(sender)
        {
            Message = message;
            Action = action;
        }

        public string Message { get; }

        public AlertMessageAction Action { get; }
    }
}
