/*
 * Which flow runs after a tag is assigned, with None as the default value.
 */
namespace Dranovex.Mobile.Application.Helpers
{
    public enum TagAssignationEvent
    {
        None,
        DefaultTabsFlow,
        CowCardFlow,
        EventEntryFlow,
        WorklistFlow
    }
}
