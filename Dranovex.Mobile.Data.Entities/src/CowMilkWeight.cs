/*
 * Holds one milk weight reading with its date; lactation, days in milk and milking number are
 * optional, and separate flags mark the reading as estimated or missing.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class CowMilkWeight
    {
        #region Properties

        public DateTimeOffset Date { get; set; }

        public decimal Weight { get; set; }

        public int? Lactation { get; set; }

        public int? DaysInMilk { get; set; }

        public int? Milking { get; set; }

        public bool Estimated { get; set; }

        public bool Missing { get; set; }

        #endregion Properties
    }
}
