/*
 * Parlor file health; Undefined is zero, so it is the default.
 */
namespace Dranovex.Models.Parlor
{
    public enum ParlorFileStatus
    {
        Undefined = 0,
        Healthy = 1,
        Unhealthy = 2
    }
}
