/*
 * Lists the analytics categories an event can be grouped under.
 */
namespace Dranovex.Mobile.Application.Analytics
{
    public enum Category
    {
        CowCard,
        Dairy,
        Connection,
        App,
    }
}
