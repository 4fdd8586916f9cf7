/*
 * Parlor layouts; Rotary is zero, so it is the default.
 */
namespace Dranovex.Models.Parlor
{
    public enum ParlorType
    {
        Rotary = 0,
        Straight = 1,
        HerringBone = 2,
        Robot = 3
    }
}
