/*
 * Lists kinds of inventory transaction, numbered 0 to 6 in declaration order.
 */
namespace Dranovex.Models.Feed
{
    public enum InventoryTransactionType
    {
        InitialInventory,
        Delivery,
        Sale,
        Adjustment,
        Usage,
        TransferIn,
        TransferOut
    }
}
