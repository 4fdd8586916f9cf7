/*
 * Holds a count of shifts for one milk parlor, identified by its ID.
 */
namespace Dranovex.Models.Parlor
{
    public class ShiftsPerMilkParlor
    {
        public ulong MilkParlorId { get; set; }
        public int ShiftsCount { get; set; }
    }
}
