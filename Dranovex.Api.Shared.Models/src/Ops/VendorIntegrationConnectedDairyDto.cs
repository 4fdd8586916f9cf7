/*
 * Describes a dairy connected to a vendor integration, with its product and billing types, herd
 * codes, time zone and location. BillingProductType is nullable, so it can be absent while
 * ProductType always has a value.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class VendorIntegrationConnectedDairyDto {
        public ulong DairyId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public string Name { get; set; }
        public DairyProductType ProductType { get; set; }
		public BillingProductType? BillingProductType { get; set; }
        public IList<string> HerdCodes { get; set; }
        public string TimeZone { get; set; }
        public string Country { get; set; }
        public string StateProvince { get; set; }
    }
}
