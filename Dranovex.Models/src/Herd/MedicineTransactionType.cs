/*
 * Medicine transaction kinds; Undefined is 0 and Consumption 1.
 */
namespace Dranovex.Models.Herd
{
    public enum MedicineTransactionType
    {
        Undefined,
        Consumption
    }
}
