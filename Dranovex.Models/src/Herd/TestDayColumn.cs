/*
 * Numbers the test-day columns from one; the leading underscore lets a name begin with the digits
 * 305.
 */
namespace Dranovex.Models.Herd
{
    public enum TestDayColumn
    {
        MilkWeight = 1,
        PercentFat = 2,
        PercentProtein = 3,
        FatCorrectedMilk = 4,
        _305MatureEquivalentMilk = 5,
        RelativeValue = 6,
        SomaticCellCount = 7,
        LogSomaticCellCount = 8,
        Pen = 9,
        MilkUreaNitrogen = 10
    }
}
