/*
 * For one test date, holds integer counts in buckets named Range100 through Over800, plus the
 * milking count and the high somatic cell count cow count and percent.
 */
using System;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class BulkTankDistributionDto
    {
        public DateTimeOffset TestDate { get; set; }
        public int Range100 { get; set; }
        public int Range200 { get; set; }
        public int Range400 { get; set; }
        public int Range800 { get; set; }
        public int Over800 { get; set; }
        public int MilkingCount { get; set; }
        public int HighSomaticCellCountCowCount { get; set; }
        public decimal HighSomaticCellCountCowPercent { get; set; }
    }
}
