/*
 * Parlor shift kinds; Milking is zero, so it is the default.
 */
namespace Dranovex.Models.Parlor
{
    public enum ParlorShiftType
    {
        Milking = 0,
        Cleaning = 1
    }
}
