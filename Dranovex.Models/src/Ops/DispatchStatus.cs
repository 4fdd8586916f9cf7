/*
 * Dispatch progress states; Unknown is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum DispatchStatus
    {
        Unknown = 0,
        Pending = 1,
        InProcess = 2,
        Finished = 3,
        Error = 4
    }
}
