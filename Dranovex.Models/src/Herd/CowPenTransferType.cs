/*
 * Causes of a pen move, fixed at 0 to 2.
 */
namespace Dranovex.Models.Herd
{
    public enum CowPenTransferType
    {
        #region All

        ItemChange = 0,
        Event = 1,
        TestDay = 2,

        #endregion
    }
}
