/*
 * Weight units where each metric value equals its imperial partner plus 1000, so Pound is 54 and
 * Kilogram 1054.
 */
namespace Dranovex.Models.Feed
{
    public enum MeasurementType
    {
        // Imperial Measurements
        Ounce = 52,
        Pound = 54,
        Ton = 56,

        // Metric Measurements
        Gram = 1052,
        Kilogram = 1054,
        MetricTon = 1056
    }
}
