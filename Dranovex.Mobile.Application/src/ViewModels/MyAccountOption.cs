/*
 * Account options: feedback, sign out and settings.
 */
namespace Dranovex.Mobile.Application.ViewModels
{
    public enum MyAccountOption
    {
        Feedback,
        SignOut,
        Settings
    }
}
