/*
 * Names which side a mixer dispenses from; Unknown is the 0 default.
 */
namespace Dranovex.Models.Feed
{
    public enum MixerDispenseSide
    {
        Unknown,
        RightSide,
        LeftSide,
        BothSides
    }
}
