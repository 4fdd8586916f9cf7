/*
 * Holds one test-day result for an animal: component percentages, cell counts, mature-equivalent
 * totals, and the lactation and days in milk at the test date. The pen at the time of the test is
 * stored as JSON in PenJson.
 */
using System;
using Newtonsoft.Json;

namespace Dranovex.Mobile.Data.Entities
{
    public class CowTestDay
    {
        public long Id { get; set; }

        public long DairyCowId { get; set; }

        public ushort RelativeValue { get; set; }

        public decimal LogSomaticCellCount { get; set; }

        /// <summary>
        /// Stored as a short, so no count above 32767 can be held.
        /// </summary>
        public short SomaticCellCount { get; set; }

        public int FatCorrectedMilkWeight { get; set; }

        public int MatureEquivalentSolidsNotFat { get; set; }

        public int MatureEquivalentProtein { get; set; }

        public int MatureEquivalentFat { get; set; }

        public int MatureEquivalentMilk { get; set; }

        public decimal MilkUreaNitrogen { get; set; }

        public byte ConditionAffectingRecord { get; set; }

        public decimal PercentLactose { get; set; }

        public decimal PercentProtein { get; set; }

        public decimal PercentFat { get; set; }

        public decimal MilkWeight { get; set; }

        public DateTimeOffset TestDate { get; set; }

        public string PenJson { get; set; }

        public short DaysInMilk { get; set; }

        public byte Lactation { get; set; }

        public decimal PercentSolidsNotFat { get; set; }

        /// <summary>
        /// Deserializes PenJson on each read and returns a fresh Pen every time, or null when
        /// PenJson is null or empty; changes to the returned object do not alter PenJson.
        /// </summary>
        public Pen Pen => string.IsNullOrEmpty(PenJson) ? null : JsonConvert.DeserializeObject<Pen>(PenJson);
    }
}
