/*
 * Stages M0 to M4_1, numbered 1 to 6, so 0 is unnamed.
 */
namespace Dranovex.Models.Herd
{
    public enum DigitalDermatitisStage
    {
        M0 = 1,
        M1,
        M2,
        M3,
        M4,
        M4_1
    }
}
