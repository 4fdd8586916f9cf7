namespace Dranovex.Models
{
    /// <summary>
    /// Weights are kept in pounds; this converts them for metric users.
    /// </summary>
    public static class WeightExtensions
    {
        private const decimal KilogramsPerPound = 0.45359237m;

        public static decimal ToKilograms(this decimal pounds) => pounds * KilogramsPerPound;
    }
}
