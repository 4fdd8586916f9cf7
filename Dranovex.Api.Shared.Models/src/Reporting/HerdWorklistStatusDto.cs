#nullable enable
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Reporting;

/// <summary>
/// Status of a worklist and how many of its changes are in each processing stage.
/// </summary>
public class HerdWorklistStatusDto
{
    public ulong Id { get; set; }
    public int TodoCount { get; set; }
    public int OpenChangeCount { get; set; }
    public int ClosedChangeCount { get; set; }
    public int DeliveredChangeCount { get; set; }
    public int ProcessedChangeCount { get; set; }
    public int ReceivedChangeCount { get; set; }
    public int ProcessingChangeCount { get; set; }
    /// <summary>
    /// Null when the list has no changes yet.
    /// </summary>
    public DateTimeOffset? LastChange { get; set; }
    public WorklistStatus ListStatus { get; set; }
}
