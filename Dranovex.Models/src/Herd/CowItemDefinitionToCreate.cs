/*
 * Settable data carrier describing a cow item to create: its number, type, the values Op1 and Op2,
 * its name and description, an optional source standard item, a sound flag and its product types.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Models.Herd
{
    public class CowItemDefinitionToCreate
    {
        public int ItemNumber { get; set; }
        public int ItemType { get; set; }
        public int Op1 { get; set; }
        public int Op2 { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// An integer representing the originating STD_ITEM_##, if any
        /// </summary>
        public int? StandardItemNumber { get; set; }
        public bool PlaySound { get; set; }
        public DairyProductType[] ProductTypes { get; set; }
    }
}
