/*
 * Scheduled activity states; Pending is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum ScheduledActivityStatus
    {
        Pending = 0,
        InProgress = 1,
        Success = 2,
        Incomplete = 3,
        Failed = 4
    }
}
