/*
 * Country lookup holding the numeric, three-letter and two-letter ISO 3166 codes, all as strings.
 */
namespace Dranovex.Api.Shared.Models.Data {
    public class IsoCountryDto {
        public string Number { get; set; }
        public string IsoCode3 { get; set; }
        public string IsoCode2 { get; set; }
    }
}
