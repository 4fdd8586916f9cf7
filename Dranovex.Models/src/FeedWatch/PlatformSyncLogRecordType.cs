/*
 * Kinds of sync log record; InventoryTransaction, at 0, is the only member.
 */
namespace Dranovex.Models.FeedWatch
{
    public enum PlatformSyncLogRecordType
    {
        InventoryTransaction
    }
}
