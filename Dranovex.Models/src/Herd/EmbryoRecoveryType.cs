/*
 * How embryos were recovered, with fixed values 1, 2 and 100 and none at 0.
 */
namespace Dranovex.Models.Herd
{
    public enum EmbryoRecoveryType
    {
        IVF = 1,
        Flush = 2,
        Other = 100
    }
}
