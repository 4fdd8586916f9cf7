/*
 * One benchmark month across dairies: dairy count, cow totals and averages, milk and component
 * averages, and high SCC figures.
 */
#nullable enable
namespace Dranovex.Api.Shared.Models.Reporting;

public class TestDaySummaryBenchmarkDto
{
    /// <summary>
    /// The month is a string, so its format depends on whoever fills it, and the cow counts below
    /// are decimal.
    /// </summary>
    public string BenchmarkMonth { get; set; }
    public long DairyCount { get; set; }
    public decimal TotalCowCount { get; set; }
    public decimal AverageCowCount { get; set; }
    public decimal AverageMilkWeight { get; set; }
    public decimal AverageMatureEquivalentMilkWeight { get; set; }
    public decimal AveragePercentFat { get; set; }
    public decimal AveragePercentProtein { get; set; }
    public decimal AverageHighSccCowCount { get; set; }
    public decimal AverageHighSccCowPercentage { get; set; }
}
