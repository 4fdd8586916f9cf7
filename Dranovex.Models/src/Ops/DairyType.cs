/*
 * Dairy operation kinds; LiteDairyType repeats the numbers of its three matching names.
 */
namespace Dranovex.Models.Ops
{
    public enum DairyType
    {
        Undefined = 0,
        MilkProducer = 1,
        CalfRanch = 2,
        HeiferGrower = 3,
        BeefProducer = 4,
        MilkAndBeefProducer = 5
    }
}
