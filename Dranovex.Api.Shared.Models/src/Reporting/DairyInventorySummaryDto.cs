/*
 * Inventory counts for one dairy on one date, optionally per lactation group: live, sold and dead
 * counts for cows, heifers and bulls, plus female and overall totals.
 */
#nullable enable
using System;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Reporting;

public class DairyInventorySummaryDto
{
    public ulong DairyId { get; set; }

    /// <summary>
    /// A DateTime rather than DateTimeOffset, so no offset travels with this date.
    /// </summary>
    public DateTime InventoryDate { get; set; }

    public int? LactationGroup { get; set; }

    public int CowCount { get; set; }
    public int SoldCowCount { get; set; }
    public int DeadCowCount { get; set; }

    public int HeiferCount { get; set; }
    public int SoldHeiferCount { get; set; }
    public int DeadHeiferCount { get; set; }

    public int BullCount { get; set; }
    public int SoldBullCount { get; set; }
    public int DeadBullCount { get; set; }

    /// <summary>
    /// The totals are stored values set by whoever fills this object; nothing here adds up the
    /// counts above.
    /// </summary>
    public int TotalFemales { get; set; }
    public int TotalSoldFemales { get; set; }
    public int TotalDeadFemales { get; set; }

    public int TotalAnimals { get; set; }
    public int TotalSoldAnimals { get; set; }
    public int TotalDeadAnimals { get; set; }
}
