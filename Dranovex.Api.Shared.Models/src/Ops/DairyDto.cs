/*
 * Standard dairy representation. It implements the shared entity, creation, update and
 * discoverability interfaces, so code written against those interfaces can read Id, CreatedAt,
 * UpdatedAt and IsDiscoverable from it.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyDto : IEntity, ICreateableEntity, IUpdateableEntity, IDiscoverable
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DairyType Type { get; set; }
        /// <summary>
        /// A plain int with no range attribute, so any value, including zero or a negative one,
        /// passes through this class.
        /// </summary>
        public int VoluntaryWaitPeriod { get; set; }
        public string TimeZone { get; set; }
        public ulong CompanyId { get; set; }
        public string ImageUrl { get; set; }
        public SupportVendorType SupportVendorType { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public bool IsDiscoverable { get; set; }
        /// <summary>
        /// Not initialised, so it stays null until a list is assigned.
        /// </summary>
        public IList<string> PrimaryHerdCodes { get; set; }
        public DairyFeedingStrategy FeedingStrategy { get; set; }
        public DairyProductType DairyProductType { get; set; }
        public BillingProductType? BillingProductType { get; set; }
        public AddressDto Address { get; set; }
        public bool IsDeleted { get; set; }
    }
}
