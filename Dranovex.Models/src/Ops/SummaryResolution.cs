/*
 * Summary time buckets from minutes to days, numbered from zero.
 */
namespace Dranovex.Models.Ops
{
    public enum SummaryResolution
    {
        Minutes = 0,
        Hours = 1,
        Days = 2
    }
}
