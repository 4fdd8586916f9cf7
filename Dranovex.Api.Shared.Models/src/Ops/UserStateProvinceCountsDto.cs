/*
 * Pairs a state or province string with a user count.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class UserStateProvinceCountsDto {
        public string StateProvince { get; set; }
        public int UserCount { get; set; }
    }
}
