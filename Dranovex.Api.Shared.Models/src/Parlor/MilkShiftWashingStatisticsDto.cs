/*
 * Summarizes one shift's washing inside LastMilkingStatisticsDto: total flow and minutes, with
 * start and end times.
 */
using System;

namespace Dranovex.Api.Shared.Models.Parlor
{
    public class MilkShiftWashingStatisticsDto
    {
        public int ShiftNumber { get; set; }

        public double TotalFlow { get; set; }

        public double TotalMinutes { get; set; }

        public DateTimeOffset StartedAt { get; set; }

        public DateTimeOffset EndedAt { get; set; }
    }
}
