/*
 * Carries one cow's per-day milk records over a number of milking shifts, with average, expected
 * and deviation figures in the same per-day shape.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DailyMilkProductionDto
    {
        public ulong DairyCowId { get; set; }
        public int MilkShifts { get; set; }
        public IList<CowDailyMilkDto> DailyMilk { get; set; }
        public CowDailyMilkDto Average { get; set; }
        public CowDailyMilkDto Expected { get; set; }
        public CowDailyMilkDto Deviation { get; set; }
    }
}
