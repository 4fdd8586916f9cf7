/*
 * Marks a feeding period as made by a user or by the system; User is 0.
 */
namespace Dranovex.Models.Feed
{
    public enum FeedingPeriodType
    {
        User,
        System
    }
}
