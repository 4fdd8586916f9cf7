/*
 * Names whether a feeding stays whole or splits by percentage, number or weight.
 */
namespace Dranovex.Models.Feed
{
    public enum FeedingOverrideType
    {
        NotSplit,
        SplitPercentage,
        SplitNumber,
        SplitWeight
    }
}
