/*
 * Actor kinds; System is zero, so it is the default value.
 */
namespace Dranovex.Models.Reporting
{
    public enum ActorType
    {
        System = 0,
        User = 1,
		ZoneIntegration = 2,
        VendorIntegration = 3,
        ScheduledJob = 4,
        OutgoingIntegration = 5
    }
}
