/*
 * Describes a usage plan by its string Id and name, with its throttle and quota.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class VendorUsagePlanDto {
        public string Id { get; set; }
        public string Name { get; set; }
        public VendorUsagePlanThrottleDto Throttle { get; set; }
        public VendorUsagePlanQuotaDto Quota { get; set; }
    }
}
