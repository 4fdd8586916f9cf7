/*
 * Pairs a user type with a user count.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserTypeCountsDto {
        public UserType UserType { get; set; }
        public int UserCount { get; set; }
    }
}
