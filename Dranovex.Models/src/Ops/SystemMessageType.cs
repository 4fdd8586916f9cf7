/*
 * System message kinds; Information is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum SystemMessageType
    {
        Information = 0,
        Maintenance = 1,
        Critical = 2,
        Security = 3
    }
}
