/*
 * Dairy count per support vendor type; the description comes from the enum's ToString, so it reads
 * as the member name.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyStatisticsBySupportVendorTypeDto
    {
        public SupportVendorType SupportVendorType { get; set; }
        public string SupportVendorTypeDescription => SupportVendorType.ToString();
        public int DairyCount { get; set; }
    }
}
