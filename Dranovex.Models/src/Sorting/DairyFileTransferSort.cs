/*
 * Sort keys for file transfers; an unset value means FileDate, which is zero.
 */
namespace Dranovex.Models.Sorting
{
    public enum DairyFileTransferSort
    {
        FileDate,
        FileName,
        FileSize,
        TransferDate
    }
}
