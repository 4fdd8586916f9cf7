/*
 * Cow card tabs numbered from zero, Items first and OpenTasks last.
 */
namespace Dranovex.Mobile.Application.ViewModels
{
    public enum CowCardSegment
    {
        Items = 0,
        Events = 1,
        TestDays = 2,
        PrevLacts = 3,
        Daily = 4,
        OpenTasks = 5
    }
}
