/*
 * Gives an entity a display order; the id is typed object, so any key type fits.
 */
namespace Dranovex.Models.Herd
{
    public class EntityOrder
    {
        public object EntityId { get; set; }
        public int DisplayOrder { get; set; }
    }
}
