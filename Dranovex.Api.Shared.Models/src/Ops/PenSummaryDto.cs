namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Light pen view; the parameterless constructor lets serializers build it.
    /// </summary>
    public class PenSummaryDto
    {
        public PenSummaryDto() {}

        /// <summary>
        /// Builds a summary from its number alone; the other fields keep their defaults.
        /// </summary>
        public PenSummaryDto(ushort penNumber)
        {
            PenNumber = penNumber;
        }

        /// <example>123456</example>
        public ulong Id { get; set; }

        public ushort PenNumber { get; set; }

        /// <example>123456</example>
        /// <remarks>Zone/Barn ID defining the location</remarks>
        public ulong ZoneId { get; set; }

        /// <example>BarnZone</example>
        /// <remarks>If %7BDairyFarmMapping%7D is null, %7BDairyBarnZoneMapping%7D is returned.</remarks>
        public int PenType { get; set; }

        /// <example>20</example>
        /// <remarks>Capacity of the pen defining the maximum number of animals it can hold</remarks>
        public ushort Capacity { get; set; }
    }
}
