/*
 * System-wide totals as of an inventory date; user and dairy counts are int, while animal counts
 * are long.
 */
#nullable enable
using System;

namespace Dranovex.Api.Shared.Models.Reporting;

public class SystemOverviewDto
{
    public DateTimeOffset InventoryDate { get; set; }
    public int TotalUsers { get; set; }
    public int TotalDairies { get; set; }
    public long TotalAnimals { get; set; }
    public long TotalLiveCows { get; set; }
    public long TotalLiveHeifers { get; set; }
}
