/*
 * Dairy count for one state, carrying both country code and country name.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyStatisticsByStateDto
    {
        public string CountryCode { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public long DairyCount { get; set; }
    }
}
