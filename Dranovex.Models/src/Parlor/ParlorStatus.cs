/*
 * Parlor state; Unknown is 2, so a zero default reads Milking.
 */
namespace Dranovex.Models.Parlor
{
    public enum ParlorStatus
    {
        Milking = 0,
        Washing = 1,
        Unknown = 2
    }
}
