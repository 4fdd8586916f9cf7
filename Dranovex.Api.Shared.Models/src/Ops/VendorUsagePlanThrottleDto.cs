/*
 * Holds an int burst limit and a double rate limit.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class VendorUsagePlanThrottleDto {
        public int BurstLimit { get; set; }
        public double RateLimit { get; set; }
    }
}
