/*
 * View that shows a given ToastNotification and dismisses it.
 */
namespace Dranovex.Mobile.Application.Notifications
{
    public interface IToastNotificationView
    {
        void Show(ToastNotification notification);
        void Dismiss();

    }
}
