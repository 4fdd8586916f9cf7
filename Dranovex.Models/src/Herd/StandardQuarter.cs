/*
 * Numbers the four quarters from one to four, left pair first.
 */
namespace Dranovex.Models.Herd
{
    public enum StandardQuarter
    {
        LeftFront = 1,
        LeftHind = 2,
        RightFront = 3,
        RightHind = 4
    }
}
