/*
 * Units for item values, fixed at 0 to 10; Undefined at 0 is distinct from None at 2.
 */
namespace Dranovex.Models.Herd
{
    public enum ItemUnitOfMeasure
    {
        Undefined = 0,
        Indeterminate = 1,
        None = 2,
        Count = 3,
        Hours = 4,
        Days = 5,
        Weight = 6,
        Percentage = 7,
        MilligramsPerDeciliter = 8,
        Months = 9,
        KG = 10
    }
}
