/*
 * Holds one milking of a day: its number, a decimal weight and a non-nullable date.
 */
using Dranovex.Api.Shared.Extensions;
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DailyMilkingDto
    {
        public int MilkingNumber { get; set; }
        public decimal MilkWeight { get; set; }
        public DateTimeOffset MilkDate { get; set; }
    }
}
