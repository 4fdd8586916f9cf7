/*
 * Wash cycle phases numbered zero to five; Init is the default.
 */
namespace Dranovex.Models.Parlor
{
    public enum WashCycle
    {
        Init = 0,
        Rinse = 1,
        Wash_Acid = 2,
        Wash = 3,
        Acid = 4,
        Idle = 5
    }
}
