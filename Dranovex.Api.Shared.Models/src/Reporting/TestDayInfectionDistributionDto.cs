/*
 * Infection counts for one test date and lactation group, split into four named ranges with
 * matching decimal percentages, plus the total infections and cow count.
 */
using System;

namespace Dranovex.Api.Shared.Models.Reporting;

public class TestDayInfectionDistributionDto
{
    public DateTimeOffset TestDate { get; set; }
    public int LactationGroup { get; set; }

    public int Range5To40 { get; set; }
    public int Range41To150 { get; set; }
    public int Range151To240 { get; set; }
    public int Over240 { get; set; }
    public int InfectionsCount { get; set; }
    public int CowCount { get; set; }

    /// <summary>
    /// The percentages are stored as given; this class computes none of them from the counts.
    /// </summary>
    public decimal Range5To40Percent { get; set; }
    public decimal Range41To150Percent { get; set; }
    public decimal Range151To240Percent { get; set; }
    public decimal Over240Percent { get; set; }
    public decimal InfectionsPercent { get; set; }
}
