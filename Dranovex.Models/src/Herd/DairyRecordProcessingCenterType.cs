/*
 * Record processing center kinds; Undefined is 0 and the single named center is 1.
 */
namespace Dranovex.Models.Herd
{
    public enum DairyRecordProcessingCenterType
    {
        Undefined,
        AgriTech
    }
}
