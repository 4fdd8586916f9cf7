/*
 * Actual milk urea nitrogen, average days in milk and cow count for one test date and lactation
 * group.
 */
using System;

namespace Dranovex.Api.Shared.Models.Reporting;

public class TestDayMunDistributionDto
{
    public DateTimeOffset TestDate { get; set; }
    public int LactationGroup { get; set; }
    public int ActualMilkUreaNitrogen { get; set; }
    public int AverageDaysInMilk { get; set; }
    public int CowCount { get; set; }
}
