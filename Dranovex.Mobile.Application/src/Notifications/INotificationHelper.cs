/*
 * Shows toast notifications, either a given ToastNotification or ready-made ones for no
 * connection, info, warning, error, success, scanner on and off, and an added animal named by a
 * string, and dismisses the current toast.
 */
namespace Dranovex.Mobile.Application.Notifications
{
    public interface INotificationHelper
    {
        void ShowToastNotification(ToastNotification notification);
        void ShowNoConnectionNotification();
        void ShowInfoNotification(string message);
        void ShowErrorNotification(string message);
        void DismissToastNotification();
        void ShowScannerOnNotification();
        void ShowScannerOffNotification();
        void ShowAnimalAddedNofification(string aniamlId);
        void ShowWarningNotification(string message);
        void ShowSuccessMessageNofification(string message);
    }
}
