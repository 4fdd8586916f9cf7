/*
 * Three test-day infection filters, numbered from one; no zero member exists.
 */
namespace Dranovex.Models.Herd
{
    public enum TestDayInfectionFilter
    {
        FreshCows = 1,
        OtherCows = 2,
        Exceptions = 3
    }
}
