/*
 * Pairs an int limit with a period given as a string.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class VendorUsagePlanQuotaDto {
        public int Limit { get; set; }
        public string Period { get; set; }
    }
}
