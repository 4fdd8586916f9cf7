/*
 * One test day summary for a dairy, with an optional pen, a test date and a lactation group. It
 * holds cow count, milk weight totals and averages, component percentages, mature equivalent
 * values, somatic cell statistics, corrected milk weights, and an optional PenSummaryDto.
 */
using Dranovex.Api.Shared.Models.Ops;
using System;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class TestDaySummaryDto
    {
        public ulong Id { get; set; }

        public ulong DairyId { get; set; }

        /// <summary>
        /// Nullable, so a summary can exist without a pen; Pen can also be null.
        /// </summary>
        public ulong? PenId { get; set; }

        public DateTimeOffset TestDate { get; set; }

        public int LactationGroup { get; set; }

        /// <summary>
        /// Most measures are nullable, so a missing value stays null instead of reading as zero.
        /// </summary>
        public int? CowCount { get; set; }

        public int? TotalMilkWeight { get; set; }

        public int? TotalMatureEquivalentMilkWeight { get; set; }

        public int? AverageDaysInMilk { get; set; }

        /// <summary>
        /// Averages use decimal, while the weight totals are int.
        /// </summary>
        public decimal? AverageMilkWeight { get; set; }

        public decimal? AverageMatureEquivalentMilkWeight { get; set; }

        public decimal? AveragePercentFat { get; set; }

        public decimal? AveragePercentProtein { get; set; }

        public decimal? AveragePercentLactose { get; set; }

        public decimal? AveragePercentSolidsNotFat { get; set; }

        public decimal? AverageMatureEquivalentFat { get; set; }

        public decimal? AverageMatureEquivalentProtein { get; set; }

        public decimal? AverageMatureEquivalentSolidsNotFat { get; set; }

        public decimal? AverageMilkUreaNitrogen { get; set; }

        public decimal? AverageSomaticCellCount { get; set; }

        /// <summary>
        /// The one double in the class; the other somatic cell fields are decimal or int.
        /// </summary>
        public double? StandardDeviationSomaticCellCount { get; set; }

        public int? MinimumSomaticCellCount { get; set; }

        public int? MaximumSomaticCellCount { get; set; }

        /// <summary>
        /// The count and HighSomaticCellCountCowPercent are separate fields, and nothing here keeps
        /// the percent consistent with this count and CowCount.
        /// </summary>
        public int? HighSomaticCellCountCowCount { get; set; }

        public string BreedCode { get; set; }

        public decimal? CombinedFatAndProteinWeight { get; set; }

        public int? EnergyCorrectedMilkWeight { get; set; }

        public int? FatCorrectedMilkWeight { get; set; }

        public int? FourPercentFatCorrectedMilkWeight { get; set; }

        /// <summary>
        /// Stored alongside AverageSomaticCellCount and not computed from it in this class.
        /// </summary>
        public decimal? LogSomaticCellCount { get; set; }

        public decimal? HighSomaticCellCountCowPercent { get; set; }

        public PenSummaryDto Pen { get; set; }
    }
}
