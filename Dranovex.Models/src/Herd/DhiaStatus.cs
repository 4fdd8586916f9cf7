/*
 * Record statuses numbered 1 to 6; 0 has no name.
 */
namespace Dranovex.Models.Herd
{
    public enum DhiaStatus
    {
        FreshCow = 1,
        FreshHeifer,
        PurchasedDry,
        PurchasedFresh,
        SoldOrDied,
        Dry
    }
}
