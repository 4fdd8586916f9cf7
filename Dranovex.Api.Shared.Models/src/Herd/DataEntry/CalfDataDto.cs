/*
 * Describes one calf: an optional cow number, plus male, sold and dead flags.
 */
namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class CalfDataDto
    {
        public int? CowNumber { get; set; }
        public bool IsMale { get; set; }
        public bool IsSold { get; set; }
        public bool IsDead { get; set; }
    }
}
