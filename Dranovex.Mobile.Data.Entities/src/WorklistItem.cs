/*
 * Describes one item column of a worklist: its number, name, numeric type and description.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class WorklistItem
    {
        public int ItemNumber { get; set; }

        public string ItemName { get; set; }

        public int ItemType { get; set; }

        public string ItemDescription { get; set; }
    }
}
