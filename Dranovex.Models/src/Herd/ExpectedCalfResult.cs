/*
 * Expected calving outcomes, from Female at 0 to Other at 5.
 */
namespace Dranovex.Models.Herd
{
    public enum ExpectedCalfResult
    {
        Female,
        Male,
        FemaleTwins,
        MixedTwins,
        MaleTwins,
        Other
    }
}
