/*
 * Stages a received change moves through, numbered 0 to 2 in order.
 */
namespace Dranovex.Models.Herd
{
    public enum ChangeStatus
    {
        Received,
        Processing,
        Processed
    }
}
