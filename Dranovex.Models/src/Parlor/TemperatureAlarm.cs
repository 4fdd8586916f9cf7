/*
 * Temperature alarm state; None is zero, so it is the default.
 */
namespace Dranovex.Models.Parlor
{
    public enum TemperatureAlarm
    {
        None = 0,
        LowTemp = 1,
        HighTemp = 2
    }
}
