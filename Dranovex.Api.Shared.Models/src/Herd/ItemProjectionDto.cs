/*
 * Describes one item chosen for a list command's output. It pairs the item reference (name,
 * number, type, description and an optional standard number) with an integer modifier.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ItemProjectionDto
    {
        public ItemReferenceDto Item { get; set; }
        public int Modifier { get; set; }
    }

    public class ItemReferenceDto
    {
        public string ItemName { get; set; }
        public int ItemNumber { get; set; }
        public int ItemType { get; set; }
        public string Description { get; set; }
        public string OnTheFly { get; set; }
        public StandardItemNumber? StandardItemNumber { get; set; }
    }
}
