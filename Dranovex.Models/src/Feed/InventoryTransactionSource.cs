/*
 * Names which of two sources an inventory transaction came from; the first is 0.
 */
namespace Dranovex.Models.Feed
{
    public enum InventoryTransactionSource
    {
        FeedWatch,
        WeighRite
    }
}
