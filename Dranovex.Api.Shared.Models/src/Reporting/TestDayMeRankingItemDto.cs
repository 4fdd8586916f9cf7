/*
 * Ranking row for one cow: pen, lactation, fresh date, days in milk, mature equivalent values,
 * average somatic cell count and its log, rank strings, and optional relative values and
 * deviations.
 */
#nullable enable
using System;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Shared.Models.Reporting;

public class TestDayMeRankingItemDto
{
    public PenSummaryDto Pen { get; set; }
    public MinimalDairyCowIdentityDto DairyCow { get; set; }
    public byte Lactation { get; set; }
    /// <summary>
    /// Nullable, unlike DaysInMilk, which always holds a value from 0 to 65535.
    /// </summary>
    public DateTimeOffset? FreshDate { get; set; }
    public ushort DaysInMilk { get; set; }
    public int MatureEquivalentMilk { get; set; }
    public int MatureEquivalentFat { get; set; }
    public int MatureEquivalentProtein { get; set; }
    public int MatureEquivalentSolidsNotFat { get; set; }
    public int AverageSomaticCellCount { get; set; }
    public decimal LogAverageSomaticCellCount { get; set; }
    /// <summary>
    /// Under this file's nullable setting the rank strings are declared non-null, while the
    /// relative values and deviations below may be null.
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
}
