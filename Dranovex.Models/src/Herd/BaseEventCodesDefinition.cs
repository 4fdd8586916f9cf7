namespace Dranovex.Models.Herd
{
    /// <summary>
    /// Object that contains the list of event codes that we can select from when add new action item
    /// </summary>
    public class BaseEventCodesDefinition
    {
        /// <summary>
        /// The event codes offered when adding an action item.
        /// </summary>
        public int[] EventCodes { get; set; }
    }
}
