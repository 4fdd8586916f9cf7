/*
 * Herd worklist built on BaseWorklist, adding links to report and saved commands, a deleted flag,
 * displayed items and the referenced items and cows.
 */
#nullable enable
using System.Collections.Generic;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class HerdWorklistDto : BaseWorklist
{
    public ulong? ReportCommandId { get; set; }
    public ulong? SavedCommandId { get; set; }
    public bool IsDeleted { get; set; }
    public int[] DisplayedItems { get; set; }

    /// <summary>
    /// Both lists start empty, so they are not null after construction unless replaced.
    /// </summary>
    public List<WorklistItem> ReferencedItems { get; set; } = new();

    public List<WorklistCowDto> DairyCows { get; set; } = new();
}
