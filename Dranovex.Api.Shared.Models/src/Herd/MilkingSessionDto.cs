/*
 * Summarizes one cow's milking: ids, lactation, stall and duration, plus the most recent session's
 * date, number and milk weight. It also holds a list of earlier daily milking visits.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class MilkingSessionDto
    {
        public ulong DairyCowId { get; set; }
        public int CowNumber { get; set; }
        public int Lactation { get; set; }
        public int StallNumber { get; set; }
        public decimal MilkingDuration { get; set; }
        public DateTimeOffset MostRecentMilkingSessionDate { get; set; }
        public IList<DailyMilkingDto> PreviousMilkingVisits { get; set; }
        public int MostRecentMilkingNumber { get; set; }
        public decimal MostRecentMilkWeight { get; set; }
    }
}
