/*
 * Flattens one test day summary into a single row. Each measure appears once without a suffix and
 * again with LG1, LG2 and LG3 suffixes, so a breakdown fits in one object instead of a list.
 * Unlike TestDaySummaryDto it has no PenId, pen or lactation group, and no lactose or solids not
 * fat fields.
 */
using System;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class TestDaySummaryFlattenedDto
    {
        /// <summary>
        /// Links this row to its summary; TestDaySummaryFlattenedQueryDto can filter on this id.
        /// </summary>
        public ulong TestDaySummaryId { get; set; }

        public DateTimeOffset TestDate { get; set; }

        public string BreedCode { get; set; }

        /// <summary>
        /// Each measure comes as a block: the unsuffixed field, then LG1, LG2 and LG3. Nothing here
        /// checks that the suffixed counts add up to CowCount.
        /// </summary>
        public int? CowCount { get; set; }

        public int? CowCountLG1 { get; set; }

        public int? CowCountLG2 { get; set; }

        public int? CowCountLG3 { get; set; }

        public int? TotalMilkWeight { get; set; }

        public int? TotalMilkWeightLG1 { get; set; }

        public int? TotalMilkWeightLG2 { get; set; }

        public int? TotalMilkWeightLG3 { get; set; }

        public int? AverageDaysInMilk { get; set; }

        public int? AverageDaysInMilkLG1 { get; set; }

        public int? AverageDaysInMilkLG2 { get; set; }

        public int? AverageDaysInMilkLG3 { get; set; }

        /// <summary>
        /// Average measures are decimal while counts and weights are int; each suffixed field keeps
        /// the type of its unsuffixed field.
        /// </summary>
        public decimal? AverageMilkWeight { get; set; }

        public decimal? AverageMilkWeightLG1 { get; set; }

        public decimal? AverageMilkWeightLG2 { get; set; }

        public decimal? AverageMilkWeightLG3 { get; set; }

        /// <summary>
        /// Only the mature equivalent milk weight average is kept; TestDaySummaryDto's mature
        /// equivalent fat, protein and solids fields have no counterpart here.
        /// </summary>
        public decimal? AverageMatureEquivalentMilkWeight { get; set; }

        public decimal? AverageMatureEquivalentMilkWeightLG1 { get; set; }

        public decimal? AverageMatureEquivalentMilkWeightLG2 { get; set; }

        public decimal? AverageMatureEquivalentMilkWeightLG3 { get; set; }

        public decimal? AveragePercentFat { get; set; }

        public decimal? AveragePercentFatLG1 { get; set; }

        public decimal? AveragePercentFatLG2 { get; set; }

        public decimal? AveragePercentFatLG3 { get; set; }

        public decimal? AveragePercentProtein { get; set; }

        public decimal? AveragePercentProteinLG1 { get; set; }

        public decimal? AveragePercentProteinLG2 { get; set; }

        public decimal? AveragePercentProteinLG3 { get; set; }

        public decimal? AverageMilkUreaNitrogen { get; set; }

        public decimal? AverageMilkUreaNitrogenLG1 { get; set; }

        public decimal? AverageMilkUreaNitrogenLG2 { get; set; }

        public decimal? AverageMilkUreaNitrogenLG3 { get; set; }

        /// <summary>
        /// No standard deviation or minimum and maximum somatic cell fields exist here, only this
        /// average and the log value below.
        /// </summary>
        public decimal? AverageSomaticCellCount { get; set; }

        public decimal? AverageSomaticCellCountLG1 { get; set; }

        public decimal? AverageSomaticCellCountLG2 { get; set; }

        public decimal? AverageSomaticCellCountLG3 { get; set; }

        /// <summary>
        /// The count and the percent of high somatic cell count cows are separate per suffix and
        /// not derived from each other here.
        /// </summary>
        public int? HighSomaticCellCountCowCount { get; set; }

        public int? HighSomaticCellCountCowCountLG1 { get; set; }

        public int? HighSomaticCellCountCowCountLG2 { get; set; }

        public int? HighSomaticCellCountCowCountLG3 { get; set; }

        public decimal? HighSomaticCellCountCowPercent { get; set; }

        public decimal? HighSomaticCellCountCowPercentLG1 { get; set; }

        public decimal? HighSomaticCellCountCowPercentLG2 { get; set; }

        public decimal? HighSomaticCellCountCowPercentLG3 { get; set; }

        /// <summary>
        /// A decimal, while the other weight fields in this class are int.
        /// </summary>
        public decimal? CombinedFatAndProteinWeight { get; set; }

        public decimal? CombinedFatAndProteinWeightLG1 { get; set; }

        public decimal? CombinedFatAndProteinWeightLG2 { get; set; }

        public decimal? CombinedFatAndProteinWeightLG3 { get; set; }

        /// <summary>
        /// The energy corrected, fat corrected and four percent fat corrected weights all follow
        /// the same four-field pattern as ints.
        /// </summary>
        public int? EnergyCorrectedMilkWeight { get; set; }

        public int? EnergyCorrectedMilkWeightLG1 { get; set; }

        public int? EnergyCorrectedMilkWeightLG2 { get; set; }

        public int? EnergyCorrectedMilkWeightLG3 { get; set; }

        public int? FatCorrectedMilkWeight { get; set; }

        public int? FatCorrectedMilkWeightLG1 { get; set; }

        public int? FatCorrectedMilkWeightLG2 { get; set; }

        public int? FatCorrectedMilkWeightLG3 { get; set; }

        public int? FourPercentFatCorrectedMilkWeight { get; set; }

        public int? FourPercentFatCorrectedMilkWeightLG1 { get; set; }

        public int? FourPercentFatCorrectedMilkWeightLG2 { get; set; }

        public int? FourPercentFatCorrectedMilkWeightLG3 { get; set; }

        /// <summary>
        /// Stored separately from AverageSomaticCellCount, with nothing here linking the two.
        /// </summary>
        public decimal? LogSomaticCellCount { get; set; }

        public decimal? LogSomaticCellCountLG1 { get; set; }

        public decimal? LogSomaticCellCountLG2 { get; set; }

        public decimal? LogSomaticCellCountLG3 { get; set; }
    }
}
