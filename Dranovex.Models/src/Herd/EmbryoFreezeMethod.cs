/*
 * Embryo freezing methods; Unknown is the 0 default.
 */
namespace Dranovex.Models.Herd
{
    public enum EmbryoFreezeMethod
    {
        Unknown,
        Slow,
        DT
    }
}
