/*
 * Event details for a measurement, with height and weight each optional.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class MeasureEventDetailsDto : BaseEventDetailsDto
    {
        public decimal? Height { get; set; }
        public decimal? Weight { get; set; }
    }
}
