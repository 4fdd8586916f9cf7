/*
 * Pairs a cow id with a decimal projected production figure.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowMilkingPerformanceDto
    {
        public ulong DairyCowId { get; set; }
        public decimal Projected305MilkProduction { get; set; }
    }
}
