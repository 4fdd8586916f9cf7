/*
 * Dairy update body identified by Id, with name, description, type, time zone, support vendor,
 * visibility and product classification. It implements IEntity and IDiscoverable.
 */
using System;
using Dranovex.Models.Herd;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyUpdateDto : IEntity, IDiscoverable
    {
        [Required]
        public ulong Id { get; set; }
        [Required]
        public string DairyName { get; set; }
        public string Description { get; set; }
        [Required]
        public DairyType Type { get; set; }
        public string TimeZone { get; set; }
        [Required]
        public SupportVendorType SupportVendorType { get; set; }
        [Required]
        public bool IsDiscoverable { get; set; }
        [Required]
        public DairyProductType DairyProductType { get; set; }
        /// <summary>
        /// Nullable and not required, so an update may leave the billing product type null.
        /// </summary>
        public BillingProductType? BillingProductType { get; set; }
    }
}
