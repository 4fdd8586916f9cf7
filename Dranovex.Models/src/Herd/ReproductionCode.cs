/*
 * Reproduction codes run 0 to 8 implicitly, then BullTeaser at 31 and Unsuitable at 32.
 */
namespace Dranovex.Models.Herd
{
    public enum ReproductionCode
    {
        HeiferCalf = 0,
        DoNotBreed,
        Fresh,
        Open,
        Bred,
        Pregnant,
        Dry,
        SoldOrDead,
        BullCalf,
        BullTeaser = 31,
        Unsuitable = 32
    }
}
