/*
 * Sort keys for pens; an unset value means PenNumber, which is zero.
 */
namespace Dranovex.Models.Sorting
{
    public enum PenSort
    {
        PenNumber,
        ActualPenCount,
        PenPercentOfCapacity,
        FeedingPenCount,
        TargetDryMatterPerHead,
        CostPerHead
    }
}
