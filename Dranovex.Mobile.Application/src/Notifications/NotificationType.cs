/*
 * Kinds of notification, also used to dismiss status bar notifications by type.
 */
namespace Dranovex.Mobile.Application.Notifications
{
    public enum NotificationType
    {
        NetworkError,
        Success,
        Info,
        ScannerStatus,
        Warning,
        Error,
        AnimalAdded
    }
}
