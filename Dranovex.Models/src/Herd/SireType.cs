/*
 * Sire kinds numbered 1 to 3; 0 has no name.
 */
namespace Dranovex.Models.Herd
{
    public enum SireType
    {
        Unsexed = 1,
        Sexed,
        Beef
    }
}
