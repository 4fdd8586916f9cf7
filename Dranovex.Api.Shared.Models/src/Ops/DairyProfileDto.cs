/*
 * Profile view of a dairy. Location is flattened into city, state and country strings instead of
 * an address object, alongside contact details, classification and herd codes.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Ops;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyProfileDto
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string City { get; set; }
        public string StateProvince { get; set; }
        public string Country { get; set; }
        public string ImageUrl { get; set; }
        public bool IsDiscoverable { get; set; }
        public string TimeZone { get; set; }
        public DairyType Type { get; set; }
        public DairyProductType ProductType { get; set; }
        public BillingProductType? BillingProductType { get; set; }
        public string PhoneNumber { get; set; }
        public SupportVendorType SupportVendorType { get; set; }
        public string WebsiteUrl { get; set; }
        /// <summary>
        /// Starts as an empty list, so readers get an empty list rather than null unless null is
        /// assigned.
        /// </summary>
        public List<string> HerdCodes { get; set; } = new List<string>();
    }
}
