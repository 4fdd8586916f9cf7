/*
 * Pairs a country string with a user count.
 */
namespace Dranovex.Api.Shared.Models.Ops {

    public class UserCountryCountsDto {
        public string Country { get; set; }
        public int UserCount { get; set; }
    }
}
