/*
 * Base identity shared by the animal and item-value interfaces: id, cow number and a lactation
 * byte.
 */
namespace Dranovex.Models.Herd
{
    public interface IItemValues
    {
        ulong Id { get; set; }
        int CowNumber { get; set; }
        byte Lactation { get; set; }
    }
}
