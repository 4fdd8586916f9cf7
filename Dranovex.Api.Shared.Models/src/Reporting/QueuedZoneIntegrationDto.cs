/*
 * Progress of one zone integration's queue for a dairy: the received-time and batch id ranges
 * still pending, the pending batch and change counts, minutes behind, status, error flag, last
 * finish time and integration version.
 */
#nullable enable
using System;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Reporting;

public class QueuedZoneIntegrationDto
{
    public ulong DairyId { get; set; }
    public string DairyName { get; set; }
    public string HerdCode { get; set; }
    public ulong ZoneId { get; set; }
    public ulong ZoneIntegrationId { get; set; }
    public ZoneIntegrationType IntegrationType { get; set; }
    public bool JobsEnabled { get; set; }
    public DateTimeOffset FromReceivedAt { get; set; }
    public DateTimeOffset ToReceivedAt { get; set; }
    public int MinutesBehind { get; set; }
    public ulong FromBatchId { get; set; }
    public ulong ToBatchId { get; set; }
    public ulong PendingBatches { get; set; }
    public ulong PendingChanges { get; set; }
    public IntegrationQueueStatus Status { get; set; }
    public bool HasErrors { get; set; }
    public DateTimeOffset LastFinishedAt { get; set; }
    /// <summary>
    /// The only string here declared nullable, so a missing version is allowed as null.
    /// </summary>
    public string? IntegrationVersion { get; set; }
}
