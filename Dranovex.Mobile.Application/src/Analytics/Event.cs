/*
 * Lists the analytics actions that can be recorded, such as a tap or search.
 */
namespace Dranovex.Mobile.Application.Analytics
{
    public enum Event
    {
        Tap,
        Search,
        Start,
        Close
    }
}
