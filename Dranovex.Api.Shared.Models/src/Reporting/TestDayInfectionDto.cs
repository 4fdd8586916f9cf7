/*
 * One cow's test-day record: pen, lactation, days in milk, milk weight and component percentages,
 * mature equivalent values with rank strings, relative values and deviations, somatic cell counts
 * with up to two earlier tests, and an infection status. No nullable context is enabled in this
 * file, so its reference members carry no null annotations.
 */
using System;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Reporting;

public class TestDayInfectionDto
{
    public PenSummaryDto Pen { get; set; }
    public MinimalDairyCowIdentityDto DairyCow { get; set; }
    /// <summary>
    /// The byte and ushort types cap these at 255 and 65535.
    /// </summary>
    public byte Lactation { get; set; }
    public ushort DaysInMilk { get; set; }
    public DateTimeOffset TestDate { get; set; }
    public decimal MilkWeight { get; set; }
    public decimal PercentFat { get; set; }
    public decimal PercentProtein { get; set; }
    public decimal PercentSolidsNotFat { get; set; }
    public decimal PercentLactose { get; set; }
    public decimal MilkUreaNitrogen { get; set; }
    public int MatureEquivalentMilk { get; set; }
    public int MatureEquivalentFat { get; set; }
    public int MatureEquivalentProtein { get; set; }
    public int MatureEquivalentSolidsNotFat { get; set; }
    /// <summary>
    /// Ranks are strings, not numbers, and the relative values and deviations below are nullable,
    /// so any of them may be absent while the mature equivalent values above are always present
    /// ints.
    /// </summary>
    public string MatureEquivalentMilkRank { get; set; }
    public string MatureEquivalentFatRank { get; set; }
    public string MatureEquivalentProteinRank { get; set; }
    public int? MatureEquivalentMilkRelativeValue { get; set; }
    public int? MatureEquivalentFatRelativeValue { get; set; }
    public int? MatureEquivalentProteinRelativeValue { get; set; }
    public int? MatureEquivalentMilkDeviation { get; set; }
    public int? MatureEquivalentFatDeviation { get; set; }
    public int? MatureEquivalentProteinDeviation { get; set; }
    public int SomaticCellCount { get; set; }
    public decimal LogSomaticCellCount { get; set; }
    public byte ConditionAffectingRecord { get; set; }
    public decimal PercentContribution { get; set; }
    /// <summary>
    /// Each earlier test date pairs with its own nullable somatic cell count, and either can be
    /// null on its own.
    /// </summary>
    public DateTimeOffset? ThirdTestDate { get; set; }
    public int? ThirdSomaticCellCount { get; set; }
    public DateTimeOffset? SecondTestDate { get; set; }
    public int? SecondSomaticCellCount { get; set; }
    /// <summary>
    /// Both high SCC test counts are nullable and independent of each other.
    /// </summary>
    public int? HighSCCTestCount { get; set; }
    public int? PreviousHighSCCTestCount { get; set; }
    public TestDayInfectionStatus Status { get; set; }
}
