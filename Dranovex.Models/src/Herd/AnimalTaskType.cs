/*
 * Animal task kinds; Undefined is the 0 default.
 */
namespace Dranovex.Models.Herd
{
    public enum AnimalTaskType
    {
        Undefined,
        Treatment,
        TreatQuarter,
        TimedAI,
        Sampling
    }
}
