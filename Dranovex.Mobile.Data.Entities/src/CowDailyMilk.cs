/*
 * Holds one day's milk total, with an optional date, together with that day's individual milk
 * weight readings.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Mobile.Data.Entities
{
    public class CowDailyMilk
    {
        public DateTimeOffset? Date { get; set; }

        public decimal Total { get; set; }

        public IList<CowMilkWeight> MilkWeights { get; set; }
    }
}
