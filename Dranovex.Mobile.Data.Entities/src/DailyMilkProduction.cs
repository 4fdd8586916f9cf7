/*
 * Groups a list of per-day milk records with average, expected and deviation records, their
 * decimal totals, the count of milk shifts and a list of total values already formatted as
 * strings.
 */
using System.Collections.Generic;

namespace Dranovex.Mobile.Data.Entities
{
    public class DailyMilkProduction
    {
        public int MilkShifts { get; set; }

        public IList<CowDailyMilk> DailyMilk { get; set; }

        public CowDailyMilk Average { get; set; }

        public CowDailyMilk Expected { get; set; }

        public CowDailyMilk Deviation { get; set; }

        public decimal AverageTotal { get; set; }

        public decimal ExpectedTotal { get; set; }

        public decimal DeviationTotal { get; set; }

        public List<string> TotalValues { get; set; }
    }
}
