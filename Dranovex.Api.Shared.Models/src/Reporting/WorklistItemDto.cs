/*
 * Describes one worklist item: number, name, an int item type, a value type, a description and an
 * int Modifier.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class WorklistItemDto
    {
        public int ItemNumber { get; set; }

        public string ItemName { get; set; }

        public int ItemType { get; set; }

        public ItemValueType ItemValueType { get; set; }

        public string ItemDescription { get; set; }

        public int Modifier { get; set; }
    }
}
