/*
 * Adds an optional height and weight to protocol event data.
 */
namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class MeasureEventDataDto : ProtocolEventDataDto
    {
        public decimal? Height { get; set; }
        public decimal? Weight { get; set; }
    }
}
