/*
 * Holds fixed analytics event names as static read-only properties, each value equal to its
 * property name. The constructor does nothing, since every member is static.
 */
namespace Dranovex.Mobile.Application.Helpers
{
    public class PendoEvents
    {
        public PendoEvents()
        {
        }
        /// <summary>
        /// Names for opening each cow card tab.
        /// </summary>
        public static string Event_CowCard_Items_Tab { get; } = "Event_CowCard_Items_Tab";
        public static string Event_CowCard_Events_Tab { get; } = "Event_CowCard_Events_Tab";
        public static string Event_CowCard_Daily_Tab { get; } = "Event_CowCard_Daily_Tab";
        public static string Event_CowCard_Tasks_Tab { get; } = "Event_CowCard_Tasks_Tab";
        public static string Event_CowCard_PrevLacts_Tab { get; } = "Event_CowCard_PrevLacts_Tab";
        public static string Event_CowCard_TestDays_Tab { get; } = "Event_CowCard_TestDays_Tab";

        /// <summary>
        /// Names for selecting entries in the to-do, hospital and veterinary worklists and in the
        /// cow card's event entry list.
        /// </summary>
        public static string Event_WorkList_ToDo_Select { get; } = "Event_WorkList_ToDo_Select";
        public static string Event_WorkList_Hospital_Select { get; } = "Event_WorkList_Hospital_Select";
        public static string Event_WorkList_Veterinary_Select { get; } = "Event_WorkList_Veterinary_Select";
        public static string Event_CowCard_EventEntryList_Select { get; } = "Event_CowCard_EventEntryList_Select";

        /// <summary>
        /// Names for selecting items in the event entry, task, animal, worklist event and dairy
        /// lists.
        /// </summary>
        public static string Event_EventEntryList_Select { get; } = "Event_EventEntryList_Select";
        public static string Event_TaskList_Select { get; } = "Event_TaskList_Select";
        public static string Event_AnimalList_Select { get; } = "Event_AnimalList_Select";
        public static string Event_WorkList_Event_Select { get; } = "Event_WorkList_Event_Select";
        public static string Event_DairyList_Select { get; } = "Event_DairyList_Select";

    }
}
