/*
 * Pairs a discoverable flag with a user count.
 */
namespace Dranovex.Api.Shared.Models.Ops {

    public class UserStatusCountsDto {
        public bool IsDiscoverable { get; set; }
        public int UserCount { get; set; }
    }
}
