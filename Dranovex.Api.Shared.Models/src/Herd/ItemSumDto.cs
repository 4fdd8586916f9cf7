/*
 * Carries summary statistics of one item within a sum result: average, median, mode, variance,
 * standard deviation, total and unit. Min and Max are nullable, so they can be absent.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ItemSumDto
    {
        public SumItemReferenceDto Item { get; set; }

        public decimal Average { get; set; }
        public decimal Median { get; set; }
        public decimal Mode { get; set; }
        public decimal Variance { get; set; }
        public decimal StandardDeviation { get; set; }
        public decimal Total { get; set; }
        public decimal? Min { get; set; }
        public decimal? Max { get; set; }

        public ItemUnitOfMeasure UnitOfMeasure { get; set; }
    }
}
