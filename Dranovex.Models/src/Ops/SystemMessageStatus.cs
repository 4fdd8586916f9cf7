/*
 * System message states; Pending is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum SystemMessageStatus
    {
        Pending = 0,
        Active = 1,
        Expired = 2,
        Deleted = 3
    }
}
