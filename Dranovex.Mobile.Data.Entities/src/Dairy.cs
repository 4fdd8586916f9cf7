/*
 * Holds one dairy's settings: its id and creation time, name and description, type, voluntary wait
 * period, time zone kept as a string, owning company id, image URL and support vendor type.
 */
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class Dairy
    {
        #region Properties

        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public DairyType Type { get; set; }

        public int VoluntaryWaitPeriod { get; set; }

        public string TimeZone { get; set; }

        public ulong CompanyId { get; set; }

        public string ImageUrl { get; set; }

        public SupportVendorType SupportVendorType { get; set; }

        #endregion Properties
    }
}
