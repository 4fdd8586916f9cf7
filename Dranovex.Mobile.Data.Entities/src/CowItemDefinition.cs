/*
 * Describes an item that can be recorded on an animal: its number, a raw integer type code
 * alongside a value-type enum, Op1 and Op2, name, description, standard item number and whether a
 * sound is played.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class CowItemDefinition
    {
        #region Properties

        public int ItemNumber { get; set; }

        public int ItemType { get; set; }

        public ItemValueType ItemValueType { get; set; }

        public int Op1 { get; set; }

        public int Op2 { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int StandardItemNumber { get; set; }

        public bool PlaySound { get; set; }

        #endregion //Properties
    }
}
