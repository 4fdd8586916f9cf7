/*
 * Scheduled activity kinds; HerdStandardEvent is the only one besides Undefined.
 */
namespace Dranovex.Models.Ops
{
    public enum ScheduledActivityType
    {
        
        Undefined = 0,
        HerdStandardEvent = 1,
    }
}
