/*
 * Summarizes one shift's milking inside LastMilkingStatisticsDto. It holds totals of milk, hours
 * and cows, per-hour and per-cow averages, start and end times, and averaged pen gap and maximum
 * temperature.
 */
using System;

namespace Dranovex.Api.Shared.Models.Parlor
{
    public class MilkShiftMilkingStatisticsDto
    {
        public int ShiftNumber { get; set; }

        public double TotalMilk { get; set; }

        public double TotalHours { get; set; }

        public double TotalCows { get; set; }

        public double AverageCowsPerHour { get; set; }

        public double AverageMilkPerHour { get; set; }

        public DateTimeOffset StartedAt { get; set; }

        public DateTimeOffset EndedAt { get; set; }

        public double AveragePenGap { get; set; }

        public double AverageMaximumTemperature { get; set; }

        public double AverageMilkPerCow { get; set; }
    }
}
