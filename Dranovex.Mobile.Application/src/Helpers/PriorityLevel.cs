/*
 * Log severities numbered from Fatal at 0 to Trace at 5, so a lower number is more severe.
 */
namespace Dranovex.Mobile.Application.Helpers
{
    public enum PriorityLevel
    {
        Fatal = 0,
        Error = 1,
        Warning = 2,
        Info = 3,
        Debug = 4,
        Trace = 5,
    }
}
