/*
 * Integration queue states; Pending is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum IntegrationQueueStatus
    {
        Pending = 0,
        Stuck = 1,
        Error = 2,
        Draining = 3
    }
}
