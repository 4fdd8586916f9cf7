/*
 * Inventory totals for one date, optionally for one product type. They count dairies and animals,
 * and split the animals into live, sold and dead counts by female and male.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class AggregateDairyInventorySummaryDto
    {
        public DairyProductType? ProductType { get; set; }
        public DateTimeOffset InventoryDate { get; set; }
        public int DairyCount { get; set; }
        public int TotalAnimalCount { get; set; }
        public int LiveAnimalCount { get; set; }
        public int LiveFemaleCount { get; set; }
        public int LiveMaleCount { get; set; }
        public int SoldFemaleCount { get; set; }
        public int SoldMaleCount { get; set; }
        public int DeadFemaleCount { get; set; }
        public int DeadMaleCount { get; set; }
    }
}
