/*
 * Mating preference: positive matings at 0, the default, and negative at 1.
 */
namespace Dranovex.Models.Herd
{
    public enum MatingStrategyPreference
    {
        PositiveMatings = 0,
        NegativeMatings
    }
}
