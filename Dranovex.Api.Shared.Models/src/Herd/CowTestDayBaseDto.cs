/*
 * Holds one test-day record for a cow: lactation, days in milk, pen and date, milk weight,
 * component percentages, mature equivalents, corrected milk weights and somatic cell figures.
 * Extra values go in a string-keyed dictionary. It implements ICreateableEntity and
 * IUpdateableEntity but has no Id, and it carries the cow's minimal identity beside DairyCowId.
 */
using Dranovex.Api.Shared.Models.Ops;
using System;
using System.Collections.Generic;
using Dranovex.Api.Shared.Extensions;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowTestDayBaseDto : ICreateableEntity, IUpdateableEntity
    {
        public DateTimeOffset CreatedAt { get; set; }
        public ulong DairyCowId { get; set; }
        public ulong? TestDaySummaryId { get; set; }
        public byte Lactation { get; set; }
        /// <summary>
        /// This is a ushort, so days in milk run from 0 to 65535.
        /// </summary>
        public ushort DaysInMilk { get; set; }
        public PenSummaryDto Pen { get; set; }
        public DateTimeOffset TestDate { get; set; }
        public decimal MilkWeight { get; set; }
        public decimal CombinedFatAndProteinWeight { get; set; }
        public decimal PercentFat { get; set; }
        public decimal PercentProtein { get; set; }
        public decimal PercentSolidsNotFat { get; set; }
        public decimal PercentLactose { get; set; }
        public decimal MilkUreaNitrogen { get; set; }
        public int MatureEquivalentMilk { get; set; }
        public int MatureEquivalentFat { get; set; }
        public int MatureEquivalentProtein { get; set; }
        public int MatureEquivalentSolidsNotFat { get; set; }
        public int FatCorrectedMilkWeight { get; set; }
        public int FourPercentFatCorrectedMilkWeight { get; set; }
        public int EnergyCorrectedMilkWeight { get; set; }
        /// <summary>
        /// SomaticCellCount is a whole-number ushort, while LogSomaticCellCount is a decimal.
        /// Nothing here computes one from the other.
        /// </summary>
        public ushort SomaticCellCount { get; set; }
        public decimal LogSomaticCellCount { get; set; }
        public ushort RelativeValue { get; set; }
        public byte ConditionAffectingRecord { get; set; }
        public IDictionary<string, object> TestDayData { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public MinimalDairyCowIdentityDto DairyCow { get; set; }
    }
}
