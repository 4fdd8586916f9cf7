/*
 * A test-day record for one cow that also inherits the extended test-day fields. GetTestDayData
 * copies only those inherited fields into a new, separate ExtendedTestdayData object.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    public class TestDayIngestionDto : ExtendedTestdayData
    {
        public ulong DairyCowId { get; set; }
        public byte Lactation { get; set; }
        public ushort DaysInMilk { get; set; }
        public ushort PenNumber { get; set; }
        /// <summary>
        /// This is a DateTime, unlike the DateTimeOffset values used elsewhere, so it carries no
        /// offset.
        /// </summary>
        public DateTime TestDate { get; set; }

        public decimal MilkWeight { get; set; }
        public decimal PercentFat { get; set; }
        public decimal PercentLactose { get; set; }
        public decimal PercentProtein { get; set; }
        public decimal PercentSolidsNotFat { get; set; }
        public decimal MilkUreaNitrogen { get; set; }
        public int MatureEquivalentMilk { get; set; }
        public int MatureEquivalentFat { get; set; }
        public int MatureEquivalentProtein { get; set; }
        public int MatureEquivalentSolidsNotFat { get; set; }
        public int RelativeValue { get; set; }
        public ushort SomaticCellCount { get; set; }
        public int ConditionAffectingRecord { get; set; }

        /// <summary>
        /// Assigns the inherited lactation totals and the 305-day and 365-day values to a new
        /// object. It leaves out this class's own fields, such as DairyCowId and MilkWeight. A
        /// CarCode that is blank or only whitespace, e.g. "  ", becomes null; any other value is
        /// kept as it is.
        /// </summary>
        public ExtendedTestdayData GetTestDayData()
        {
            var extendedTestDayData = new ExtendedTestdayData()
            {
                LactationTotalMilk = LactationTotalMilk,
                LactationTotalFat = LactationTotalFat,
                LactationTotalProtein = LactationTotalProtein,
                LactationTotalSolids = LactationTotalSolids,
                Milk305 = Milk305,
                Fat305 = Fat305,
                Protein305 = Protein305,
                Solids305 = Solids305,
                Milk365 = Milk365,
                Fat365 = Fat365,
                Protein365 = Protein365,
                Solids365 = Solids365,
                CarCode = string.IsNullOrWhiteSpace(CarCode) ? null : CarCode,
            };

            return extendedTestDayData;
        }
    }
}
