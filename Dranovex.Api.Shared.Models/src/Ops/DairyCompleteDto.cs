/*
 * Full dairy snapshot: company link, name, type, product and support vendor classification,
 * description, time zone, visibility and deletion flags. It also holds the address, optional cow
 * and heifer counts and its zones in complete form.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Ops;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyCompleteDto
    {
        public ulong Id { get; set; }
        public ulong CompanyId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public string DairyName { get; set; }
        public DairyType DairyType { get; set; }
        public DairyProductType ProductType { get; set; }
        /// <summary>
        /// Nullable, so a dairy may carry no billing product type, while ProductType, a plain enum,
        /// always holds a value.
        /// </summary>
        public BillingProductType? BillingProductType { get; set; }
        public SupportVendorType SupportVendorType { get; set; }
        public string Description { get; set; }
        public string TimeZone { get; set; }
        public bool IsDiscoverable { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Optional id of another dairy; null means no basis dairy is given.
        /// </summary>
        public ulong? BasisDairyId { get; set; }
        public AddressDto Address { get; set; }
        public int? CowCount { get; set; }
        public int? HeiferCount { get; set; }
        public IList<ZoneCompleteDto> Zones { get; set; }
    }
}
