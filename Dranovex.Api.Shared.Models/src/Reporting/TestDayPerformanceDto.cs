/*
 * Test-day performance for one test date and lactation group, with optional cow counts, milk
 * weights, component averages and somatic cell measures.
 */
using System;

namespace Dranovex.Api.Shared.Models.Reporting;

public class TestDayPerformanceDto
{
    public ulong Id { get; set; }
    public DateTimeOffset TestDate { get; set; }
    public int LactationGroup { get; set; }
    /// <summary>
    /// Every metric from here down is nullable, so a row can exist for a date and group with any
    /// measure missing; only Id, TestDate and LactationGroup always hold values.
    /// </summary>
    public int? CowCount { get; set; }
    public int? AverageDaysInMilk { get; set; }
    public int? TotalMilkWeight { get; set; }
    public decimal? AverageMilkUreaNitrogen { get; set; }
    public decimal? AverageMilkWeight { get; set; }
    public decimal? AveragePercentFat { get; set; }
    public decimal? AveragePercentProtein { get; set; }
    public decimal? AverageSomaticCellCount { get; set; }
    public int? HighSomaticCellCountCowCount { get; set; }
    public decimal? CombinedFatAndProteinWeight { get; set; }
    public int? EnergyCorrectedMilkWeight { get; set; }
    public int? FatCorrectedMilkWeight { get; set; }
    public int? FourPercentFatCorrectedMilkWeight { get; set; }
    public decimal? HighSomaticCellCountCowPercent { get; set; }
}
