/*
 * One row of dairy counts grouped by country name.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyStatisticsByCountryDto
    {
        public string Country { get; set; }
        public long DairyCount { get; set; }
    }
}
