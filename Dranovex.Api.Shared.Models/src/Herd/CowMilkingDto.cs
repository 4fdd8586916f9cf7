/*
 * Holds one milking: the shift as a byte, a decimal weight and an optional time.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowMilkingDto
    {
        public byte MilkShift { get; set; }
        public decimal MilkWeight { get; set; }
        public DateTimeOffset? DateTime { get; set; }
    }
}
