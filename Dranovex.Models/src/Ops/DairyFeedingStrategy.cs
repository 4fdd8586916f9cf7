/*
 * Feeding strategy kinds; Dual is its own value, the enum has no Flags.
 */
namespace Dranovex.Models.Ops
{
    public enum DairyFeedingStrategy
    {
        Undefined = 0,
        Grazing = 1,
        Stalls = 2,
        Dual = 3
    }
}
