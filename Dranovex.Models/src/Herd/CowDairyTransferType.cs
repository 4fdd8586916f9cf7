/*
 * Ways an animal enters or leaves the dairy, with fixed, gapped values from 0 to 100.
 */
namespace Dranovex.Models.Herd
{
    public enum CowDairyTransferType
    {
        #region All

        Import = 0,
        Birth = 1,
        Sell = 4,
        Purchase = 5,
        Beef = 6,
        Dead = 7,
        ReturnHome = 10,
        AtGrower = 100,

        #endregion
    }
}
